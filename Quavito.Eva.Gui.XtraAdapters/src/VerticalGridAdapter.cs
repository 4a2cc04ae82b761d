/*
 * Connects a DevExpress vertical grid to the adapter's bound data list, with one data object per
 * grid record and one field per row. The layout rebuild recreates the rows from the data source
 * and gives each row a repository editor. For writable meta fields it also adds item adapters tied
 * to the internal view, and it moves detail rows under their parent rows. While activated, grid
 * events become data-changing, data-changed and selection-changed notifications, and opening a
 * cell editor can be vetoed.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraBars;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors.Repository;
using System.Drawing;
using System.ComponentModel;
using Quavito.Services.Commands;
using Quavito.Services;
using Quavito.Eva.Gui.Adapters;

namespace Quavito.Eva.Gui.XtraAdapters
{
	public class VerticalGridAdapter : GridAdapter
	{
		public VerticalGridAdapter()
		{
		}

		protected override void OnBindComponent(IComponent target)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			if (!(target is VGridControl))
				throw new ArgumentException("Adapter can only be bound to " + typeof(VGridControl).Name + " and derived controls.");

			_editor = (VGridControl)target;
		}

		protected override void OnUnbindComponent()
		{
			_editor = null;
		}
		
		protected override void OnActivate()
		{
			base.OnActivate();
			_editor.CellValueChanging += new CellValueChangedEventHandler(OnCellValueChanging);
			_editor.CellValueChanged += new CellValueChangedEventHandler(OnCellValueChanged);
			_editor.FocusedRecordChanged += new DevExpress.XtraVerticalGrid.Events.IndexChangedEventHandler(OnFocusedRecordChanged);
			_editor.ShowingEditor += new CancelEventHandler(OnShowingEditor);
		}

		protected override void OnDeactivate()
		{
			// Removing handlers with new delegate instances works because delegates compare by
			// target and method; these are the same four handlers that OnActivate added.
			_editor.FocusedRecordChanged -= new DevExpress.XtraVerticalGrid.Events.IndexChangedEventHandler(OnFocusedRecordChanged);
			_editor.CellValueChanged -= new CellValueChangedEventHandler(OnCellValueChanged);
			_editor.CellValueChanging -= new CellValueChangedEventHandler(OnCellValueChanging);
			_editor.ShowingEditor -= new CancelEventHandler(OnShowingEditor);
			base.OnDeactivate();
		}

		protected override void OnRefresh(ChangeType changeType, object value)
		{
			base.OnRefresh(changeType, value);
			// After the base refresh, LayoutChanged makes the grid recalculate and repaint with
			// the refreshed values.
			_editor.LayoutChanged();
		}

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object CurrentSelection
		{
			get
			{
				object instance = null;
				if (InternalData != null)
				{
					int count = InternalData.Count;
					int focusedRow = _editor.FocusedRecord;
					// Focus outside the data yields null rather than an index error: -1 when
					// nothing is focused, or index 3 when there are 3 items.
					if (focusedRow >= 0 && focusedRow < count)
					{
						instance = InternalData[_editor.FocusedRecord];
					}
				}
				return instance;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Quavito.Collections.IReadSet CurrentSelectionSiblings
		{
			get
			{
				Quavito.Collections.Set selection = new Quavito.Collections.Set();
				// The siblings are every item of the bound data, but only while a record is
				// focused; otherwise the set is empty.
				if (this.CurrentSelection != null)
				{
					foreach (object instance in this.InternalData)
					{
						selection.Insert(instance);
					}
				}
				return selection;
			}
		}

		public override Quavito.Collections.IReadSet DragDropValues
		{
			get { return GetSelectedInstances(); }
		}

		#endregion

		public override void SetCurrentSelection(object value, bool activateEditor)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// The value must be an element of the bound data, and its list position becomes the
			// focused record index.
			int index = InternalData.IndexOf(value);
			if (index == -1)
				throw new ArgumentException("Provided value is not part of current data.", "value");

			_editor.FocusedRecord = index;
			if (activateEditor)
			{
				ActivateEditor();
			}
		}

		public override void ActivateEditor()
		{
			if (_editor != null)
			{
				_editor.ShowEditor();
			}
		}

		protected override void SetDataSource(Quavito.Eva.Core.BindingList data)
		{
			_editor.DataSource = data;
		}

		protected override bool UpdateInitializeGridLayout()
		{
			// RetrieveFields creates rows for the data source's fields, and old repository items
			// are cleared because InitializeRows registers a new item for each row.
			_editor.RetrieveFields();
			_editor.RepositoryItems.Clear();
			if (InternalView != null)
			{
				// The view is deactivated and emptied of adapters because InitializeRow creates
				// new item adapters bound to it; it is reactivated only after every row is set up,
				// with the element type of the current data.
				InternalView.Deactivate();
				InternalView.Adapters.Clear();
				InternalView.DataType = InternalData.ElementType;
			}
			InitializeRows();
			if (InternalView != null)
			{
				InternalView.Activate();
			}

			// selection is lost when data source changes
			if (InternalData.Count > 0)
			{
				_editor.FocusedRecord = 0;
			}

			// Reports to the caller whether the rebuild produced at least one row.
			return (_editor.Rows.Count > 0);
		}

		protected override void BeginUpdateGridLayout()
		{
			_editor.BeginUpdate();
		}

		protected override void EndUpdateGridLayout()
		{
			_editor.EndUpdate();
		}

		protected virtual void InitializeRows()
		{
			if (InternalData != null)
			{
				PropertyDescriptorCollection sortedProperties = InternalData.GetItemProperties(null);
				// Iterates over a copy because initializing a row with details removes those
				// detail rows from _editor.Rows, which would break enumeration of the live
				// collection.
				foreach (BaseRow editorRow in new System.Collections.ArrayList(_editor.Rows))
				{
					string fieldName = editorRow.Properties.FieldName;
					// Rows that match a meta field of the element class get meta-field editors;
					// other rows fall back to the list's property descriptor, and rows matching
					// neither keep their defaults apart from the caption line limit.
					if (InternalData.ElementFields.Contains(fieldName))
					{
						Quavito.Eva.Core.IMetaField metaField = InternalData.ElementFields[fieldName];
						InitializeRow(editorRow, metaField);
					}
					else
					{
						PropertyDescriptor property = sortedProperties[fieldName];
						if (property != null)
						{
							InitializeRow(editorRow, property);
						}
					}
					editorRow.MaxCaptionLineCount = 1;
				}
			}
		}

		protected void InitializeRow(BaseRow row, Quavito.Eva.Core.IMetaField metaField)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			if (metaField == null)
				throw new ArgumentNullException("metaField");

			InitializeRowHeader(row, metaField);

			GridHelper helper = new GridHelper();
			// Each row gets its own repository item, registered with the grid so the next layout
			// rebuild clears it.
			RepositoryItem repItem = helper.CreateRepositoryItem(this, metaField);
			row.Properties.RowEdit = repItem;
			_editor.RepositoryItems.Add(repItem);
			if (!this.ReadOnly && metaField.IsWritable)
			{
				// Only a writable field in an editable adapter gets an item adapter connecting the
				// row's editor to the field through the internal view; all other rows are made
				// read-only.
				XtraItemAdapter itemAdapter = helper.CreateItemAdapter(row);
				if (itemAdapter != null)
				{
					itemAdapter.Field = metaField.Name;
					itemAdapter.View = InternalView;
					itemAdapter.Component = repItem;
				}
			}
			else
			{
				row.Properties.ReadOnly = true;
			}
		}

		protected void InitializeRowHeader(BaseRow row, Quavito.Eva.Core.IMetaField metaField)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			if (metaField == null)
				throw new ArgumentNullException("metaField");

			row.Properties.Caption = metaField.Resources.FieldName;
			if (metaField.Resources.FieldIcon != null)
			{
				// The image index is set only when the field has an icon.
				row.Properties.ImageIndex = _imageManager.GetImageId(metaField);
			}
		}

		protected void InitializeRow(DevExpress.XtraVerticalGrid.Rows.BaseRow row, System.ComponentModel.PropertyDescriptor property)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			if (property == null)
				throw new ArgumentNullException("property");

			Quavito.Eva.Core.IPropertyDescriptorInfo descriptorInfo = property as Quavito.Eva.Core.IPropertyDescriptorInfo;
			GridHelper helper = new GridHelper();

			// Plain property descriptors leave the row untouched; only descriptors carrying
			// caption, detail and meta-field information configure it.
			if (descriptorInfo != null)
			{
				// setup generic descriptor

				row.Properties.Caption = descriptorInfo.Caption;

				// add details
				// move rows with fields belonging to details into child row collection
				foreach (Quavito.Eva.Core.IPropertyDescriptorInfo detailInfo in descriptorInfo.Details)
				{
					// Each detail field that exists as a top-level row is moved under this row,
					// which then starts collapsed; detail names with no matching row are skipped.
					DevExpress.XtraVerticalGrid.Rows.BaseRow detailRow = GetRowByFieldName(detailInfo.Name);
					if (detailRow == null)
						continue;
					this._editor.Rows.Remove(detailRow);
					row.ChildRows.Add(detailRow);
					row.Expanded = false;
				}
				
				Quavito.Eva.Core.IMetaField metaField = descriptorInfo.MetaField;
				if (metaField != null)
				{
					// setup field descriptor
					RepositoryItem repItem = helper.CreateRepositoryItem(this, metaField);
					row.Properties.RowEdit = repItem;
					this._editor.RepositoryItems.Add(repItem);
					if (!this.ReadOnly && metaField.IsWritable)
					{
						helper.UpdateRowFormat(metaField, row);
					}
					else
					{
						row.Properties.ReadOnly = true;
					}
				}
				else
				{
					// Without a meta field, the editor and its format are derived from the row
					// alone.
					RepositoryItem repItem = helper.CreateRepositoryItem(row);
					row.Properties.RowEdit = repItem;
					this._editor.RepositoryItems.Add(repItem);
					helper.UpdateRowFormat(row);
				}
			}
		}

		private DevExpress.XtraVerticalGrid.Rows.BaseRow GetRowByFieldName(string fieldName)
		{
			DevExpress.XtraVerticalGrid.Rows.BaseRow result = null;
			// Searches only top-level rows and returns the first match, or null, so rows already
			// moved into child collections are not found.
			foreach (DevExpress.XtraVerticalGrid.Rows.BaseRow row in _editor.Rows)
			{
				if (row.Properties.FieldName == fieldName)
				{
					result = row;
					break;
				}
			}
			return result;
		}

		protected override void OnShowContextMenu(Point point)
		{
			VGridHitInfo info = _editor.GetHitInfo(point);
			ICommandCollection collection = new CommandCollection();
			ICommandContext commandContext = null;

			// A command context is created only when the click hits a record, so clicks outside
			// any record show no menu.
			if (info.RecordIndex >= 0)
			{
				commandContext = CommandCreationStrategy.CreateCommandContext(collection);
			}

			if (commandContext != null)
			{
				ShowContextMenu(collection, commandContext, point);
			}
		}

		#region Event handlers

		protected override void OnExternalCommit(object sender, XtraItemAdapterEventArgs e)
		{
			// PostEditor pushes the value of the grid's open cell editor into the data source when
			// an item adapter commits from outside.
			_editor.PostEditor();
		}

		private void OnCellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			if (this.CanHandleMessages)
			{
				RaiseDataChanging();
			}
		}

		private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (this.CanHandleMessages)
			{
				RaiseDataChanged();
			}
		}

		private void OnFocusedRecordChanged(object sender, DevExpress.XtraVerticalGrid.Events.IndexChangedEventArgs e)
		{
			if (this.CanHandleMessages)
			{
				GridHelper helper = new GridHelper();
				// The old and new record indexes are turned into their data objects before the
				// selection change is raised.
				object fromInstance = helper.GetObjectByHandle(_editor, e.OldIndex);
				object toInstance = helper.GetObjectByHandle(_editor, e.NewIndex);
				RaiseSelectionChanged(fromInstance, toInstance);
			}
		}

		private void OnShowingEditor(object sender, CancelEventArgs e)
		{
			if (this.CanHandleMessages)
			{
				// Opening is refused, in this order, for a read-only adapter, a read-only focused
				// row, and then, for meta-field rows with a selected object, by the editing
				// notification or the field's CanChange check.
				if (this.ReadOnly)
				{
					e.Cancel = true;
					return;
				}

				if (_editor.FocusedRow != null)
				{
					if (_editor.FocusedRow.Properties.ReadOnly)
					{
						e.Cancel = true;
						return;
					}
				
					BaseRow row = _editor.FocusedRow;
					if (InternalData.ElementFields.Contains(row.Properties.FieldName))
					{
						Quavito.Eva.Core.IMetaField metaField = InternalData.ElementFields[row.Properties.FieldName];
						Quavito.Eva.Core.IMetaClass metaClass = InternalData.ElementClass;
						object instance = this.CurrentSelection;
						if (instance != null)
						{
							// Both checks run inside a read transaction, and the editor opens only
							// if the notification returns true and CanChange allows the change.
							using (this.Application.ReadTransaction())
							{
								bool cancel = !RaiseEditingField(metaClass, instance, metaField);
								e.Cancel = cancel || !metaField.CanChange(instance);
							}
						}
					}
				}
			}
		}

		#endregion

		private VGridControl _editor;
		private IImageManager _imageManager = new ImageManager();
	}
}
