using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Quavito.Eva.Gui.XtraAdapters.Utilities;
using Quavito.Eva.Gui.DragDrop;
using Quavito.Eva.Gui.Adapters;
using Quavito.Collections;
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Gui;


namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// Adapter implementation representing a GridControl and its associated component
	/// properties. Base class for implementations of concrete GridViews.
	/// </summary>
	public class GridControlAdapter : GridAdapter, IDragDropBitmap
	{ /* Instance Member Section */
		private Color _originalBackColor;
		private ViewStyle _defaultStyle;
		private ViewStyle _disabledStyle;
		private ViewStyle _mandatoryStyle;
		private bool _enableSwapping = false;
		private bool _autoBestFit = false;
		private string _cardCaptionPrefix = "";
		private string _cardCaptionSuffix = "";
		private int _cardCaptionColumn = 1;
		private SwapKey _swapKey = SwapKey.None;
		private bool _ignoreProcessGridKey = false;
        private GridControl _editor = null;
		private Hashtable _imageManagers = new Hashtable();
		private object _beginSortSelection = null;

		
		/// <summary>
		/// Constructs a GridControlAdapter.
		/// </summary>
		public GridControlAdapter()
		{
		}


		/// <summary>
		/// Called by the BindingAdapter when binding to a component.
		/// </summary>
		/// <param name="target">Component reference (subclass of <see cref="System.ComponentModel.IComponent"/>.</param>
		protected override void OnBindComponent(IComponent target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			if (!(target is GridControl))
			{
				throw new ArgumentException(
					"Adapter can only be bound to " + typeof(GridControl).Name + " and derived controls."
					);
			}

			_editor = (GridControl)target;
		}


		/// <summary>
		/// Called by the BindingAdapter when unbinding from a component.
		/// </summary>
		protected override void OnUnbindComponent()
		{
			_editor = null;
		}


		/// <summary>
		/// Called by the BindingAdapter when the adapter is activated.
		/// </summary>
		protected override void OnActivate()
		{
			base.OnActivate();

			// create listeners
			_editor.ViewRegistered += new ViewOperationEventHandler(OnViewRegistered);
			_editor.ViewRemoved += new ViewOperationEventHandler(OnViewRemoved);

			_editor.GotFocus += new EventHandler(OnGridFocused);
			_editor.LostFocus += new EventHandler(OnGridLostFocus);

			// swapping enabled
			if (SwapKey != SwapKey.None)
			{
				_editor.ProcessGridKey += new KeyEventHandler(OnProcessGridKey);
				_editor.DoubleClick += new EventHandler(OnDoubleClick);
			}

			// register grid control views
			foreach (BaseView view in _editor.Views)
			{
				GridView gridView = view as GridView;

				if (gridView != null)
				{
					RegisterView(gridView);
				}
			}

			// Styles are set up after the views are registered; cells painted before this point
			// see null style fields.
			InitializeStyles();
		}


		/// <summary>
		/// Subclasses initialize styles of grid cells, style collections and the celecteble row style.
		/// </summary>
		protected virtual void InitializeStyles()
		{
			// Read-only grids never install OnRowCellStyle, so they need no cell styles.
			if (!ReadOnly)
			{
				// attempt to find styles
				if (_defaultStyle == null)
				{
					// A style already defined on the grid under this name is reused, so designer
					// settings win over the defaults from StyleController.
					_defaultStyle = _editor.Styles["DefaultCell"];

					if (_defaultStyle == null)
					{
						_defaultStyle = _editor.Styles.Add("DefaultCell", "GridControlAdapter");

						_defaultStyle.BackColor = StyleController.DefaultBackColor;
						_defaultStyle.ForeColor = StyleController.DefaultForeColor;
					}
				}

				if (_disabledStyle == null)
				{
					_disabledStyle = _editor.Styles["DisabledCell"];

					if (_disabledStyle == null)
					{
						_disabledStyle = _editor.Styles.Add("DisabledCell", "GridControlAdapter");

						_disabledStyle.BackColor = StyleController.DisabledBackColor;
						_disabledStyle.ForeColor = StyleController.DisabledForeColor;
					}
				}

				if (_mandatoryStyle == null)
				{
					_mandatoryStyle = _editor.Styles["MandatoryCell"];

					if (_mandatoryStyle == null)
					{
						_mandatoryStyle = _editor.Styles.Add("MandatoryCell", "GridControlAdapter");

						_mandatoryStyle.BackColor = StyleController.ErrorBackColor;
						_mandatoryStyle.ForeColor = StyleController.ErrorForeColor;
					}
				}
			}
		}


		/// <summary>
		/// Called by the BindingAdapter when the adapter is deactivated.
		/// </summary>
		protected override void OnDeactivate()
		{
			// swapping enabled
			if (SwapKey != SwapKey.None)
			{
				// Removing with a new delegate works because delegates compare equal on target and
				// method.
				_editor.ProcessGridKey -= new KeyEventHandler(OnProcessGridKey);
				_editor.DoubleClick -= new EventHandler(OnDoubleClick);
			}

			_editor.ViewRegistered -= new ViewOperationEventHandler(OnViewRegistered);
			_editor.ViewRemoved -= new ViewOperationEventHandler(OnViewRemoved);

			_editor.GotFocus -= new EventHandler(OnGridFocused);
			_editor.LostFocus -= new EventHandler(OnGridLostFocus);

			// Unregisters each view, which also disposes the image managers that were created for
			// it.
			foreach (BaseView view in _editor.Views)
			{
				GridView gridView = view as GridView;

				if (gridView != null)
				{
					UnregisterView(gridView);
				}
			}

			// Base deactivation runs last, mirroring OnActivate, which calls the base first.
			base.OnDeactivate();
		}


		/// <summary>
		/// Returns the current value in the grid control. This property implementation
		/// overriddes the one in BindingAdapter to take the grid into account.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object CurrentSelection
		{
			get
			{
				GridHelper helper = new GridHelper();

				return helper.GetCurrentSelection(_editor);
			}
		}
		
		
		/// <summary>
		/// Returns a read-only container of all siblings of the current selection's value.
		/// </summary>
		/// <returns>A container of all siblings of the current selection's value.</returns>
		/// <remarks>This property is abstract, must be implemented by subclasses. An empty container may
		/// be returned.</remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Quavito.Collections.IReadSet CurrentSelectionSiblings
		{
			get
			{				
				Set selectedInstances = new Set();
				
				if (CurrentSelection != null)
				{
					// Every element of the data counts as a sibling, the selected one included.
					// With no current selection the set stays empty.
					foreach (object siblingInstance in InternalData)
					{
						selectedInstances.Insert(siblingInstance);
					}
				}

				return selectedInstances;
			}
		}


		/// <summary>
		/// Returns the associated elements for drags originating from this adapter.
		/// </summary>
		public override Quavito.Collections.IReadSet DragDropValues
		{
			get
			{
				return GetSelectedInstances();
			}
		}


		/// <summary>
		/// Creates a bitmap representing the selection in this grid control.
		/// If nothing is selected, null is returned.
		/// </summary>
		/// <returns>Aa bitmap representing the selected instances, or null.</returns>
		public Bitmap CreateDragBitmap()
		{
			Bitmap bitmap = null;

			GridView gridView = Editor.DefaultView as GridView;

			if (gridView != null && InternalData != null)
			{
				int[] selectedRowHandles = gridView.GetSelectedRows();

				// DevEx bug!!!
				if (selectedRowHandles == null && InternalData.Count == 1)
				{
					// A zero-filled array of length one stands for row handle 0, the only row in
					// the list.
					selectedRowHandles = new int[1];
				}

				if (selectedRowHandles != null && selectedRowHandles.Length > 0)
				{
					if (selectedRowHandles.Length > 5)
					{
						// At most five rows are drawn, each 16 pixels high, plus one more line for
						// "(...)": 6 * 16 = 96 pixels.
						bitmap = new Bitmap(256, 96);
					}
					else
					{
						// Example: 3 selected rows give a 256 x 48 bitmap. Empty selections never
						// reach this point, so the height is never zero.
						bitmap = new Bitmap(256, 16 * selectedRowHandles.Length);
					}

					Graphics g = Graphics.FromImage(bitmap);

					try
					{
						SolidBrush textBrush = new SolidBrush(Editor.ForeColor);

						try
						{
							int count = 0;

							foreach (int rowHandle in selectedRowHandles)
							{
								object row = gridView.GetRow(rowHandle);

								// Group rows give no data object and are not drawn.
								if (row == null)
								{
									continue;
								}

								// Each row is drawn as a 16-pixel icon at x = 0 and its ToString
								// text at x = 18. The row type must be known to Application.
								Icon icon = Application[row.GetType()].Resources.SingleIcon;

								if (icon != null)
								{
									g.DrawImage(icon.ToBitmap(), 0, count * 16);
								}

								string text = row.ToString();

								g.DrawString(text, Editor.Font, textBrush, 18, count * 16 + 1);

								count++;

								// Stops after five rows. When more are selected, "(...)" goes on
								// the sixth line (y = 81), which is inside the 96-pixel bitmap.
								if (count >= 5)
								{
									if (selectedRowHandles.Length > 5)
									{
										g.DrawString("(...)", Editor.Font, textBrush, 18, count * 16 + 1);
									}

									break;
								}
							}
						}
						finally
						{
							if (textBrush != null) textBrush.Dispose();
						}
					}
					finally
					{
						if (g != null) g.Dispose();
					}
				}
			}

			return bitmap;
		}


		/// <summary>
		/// Gets the offset of the mouse in the UI when it is "dragging" this drag bitmap.
		/// See https://support.microsoft.com/en-us/kb/315856 for an overview on how to
		/// use this mouse offset in drag scenarios.
		/// </summary>
		/// <returns>A point representing a coordinate that defines the offset of the mouse inside the client area of the window.</returns>
		public Point GetDragBitmapMouseOffset()
		{
			// Fixed offset of the mouse within the drag bitmap, 5 pixels right and down from its
			// top-left corner.
			return new Point(5, 5);
		}


		/// <summary>
		/// Defines whether automatic BestFit is to be apllied to all columns.
		/// </summary>
		[Category("Behavior"), DefaultValue(false),
		Description("Defines whether automatic BestFit is to be apllied to all columns."),
		Browsable(true)]
		public bool AutoBestFit
		{
			get
			{
				return _autoBestFit;
			}
			set
			{
				_autoBestFit = value;
			}
		}


		/// <summary>
		/// Defines which column's value is to be displayed as part of card caption. Default is 1.
		/// </summary>
		[Category("Appearance"), DefaultValue(1),
		Description("Defines which column's value is to be displayed as part of card caption."),
		Browsable(true)]
		public int CardCaptionColumn
		{
			get
			{
				return _cardCaptionColumn;
			}
			set
			{
				// Zero is accepted; only negative column indexes are refused.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value", value, "Value must be greather than 0.");
				}

				_cardCaptionColumn = value;
			}
		}


		/// <summary>
		/// Defines prefix of card caption.
		/// </summary>
		[Category("Appearance"), DefaultValue(""),
		Description("Defines prefix of card caption."),
		Browsable(true)]
		public string CardCaptionPrefix
		{
			get
			{
				return _cardCaptionPrefix;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				_cardCaptionPrefix = value;
			}
		}


		/// <summary>
		/// Defines suffix of card caption.
		/// </summary>
		[Category("Appearance"), DefaultValue(""),
		Description("Defines suffix of card caption."),
		Browsable(true)]
		public string CardCaptionSuffix
		{
			get
			{
				return _cardCaptionSuffix;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				_cardCaptionSuffix = value;
			}
		}
		
		
		/// <summary>
		/// Defines the key to swap selected values' assignement state.
		/// </summary>
		[Category("Eva Settings"), DefaultValue(SwapKey.None),
		Description("Defines the key to swap selected values' assignement state."),
		Browsable(true)]
		public SwapKey SwapKey
		{
			get
			{
				return _swapKey;
			}
			set
			{
				_swapKey = value;
			}
		}


		/// <summary>
		/// Defines whether swapping of values via swap key is enabled.
		/// </summary>
		[Category("Behavior"), DefaultValue(false),
		Description("Defines whether swapping of values via swap key is enabled."),
		Browsable(true)]
		public bool EnableSwapping
		{
			get
			{
				return _enableSwapping;
			}
			set
			{
				_enableSwapping = value;
			}
		}


		/// <summary>
		/// Returns a reference to the grid control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected GridControl Editor
		{
			get
			{
				return _editor;
			}
		}


		/// <summary>
		/// Sets the current selection in the grid control, if any. Activates the editor
		/// of the returned selection.
		/// </summary>
		/// <param name="value">The element which is to be selected (scrolled to).</param>
		/// <param name="activateEditor">If true, the editor shall be activated.</param>
		public override void SetCurrentSelection(object value, bool activateEditor)
		{
			if (value != null)
			{
				GridHelper helper = new GridHelper();

				helper.SetCurrentSelection(_editor, value);

				if (activateEditor)
				{
					ActivateEditor();
				}
			}
		}


		/// <summary>
		/// Activate editor of this adapter.
		/// </summary>
		public override void ActivateEditor()
		{
			if (_editor != null && _editor.KeyboardFocusView != null)
			{
				_editor.KeyboardFocusView.ShowEditor();
			}
		}


		/// <summary>
		/// Creates data source container.
		/// </summary>
		/// <param name="elementClass">The element type.</param>
		/// <returns>A BindingList instance.</returns>
		protected override BindingList CreateStandardList(IMetaClass elementClass)
		{
			return new XtraList(elementClass, Visibility);
		}
		
		
		/// <summary>
		/// Swaps current selection.
		/// </summary>
		private void SwapSelection()
		{
			// The changing and changed notifications bracket the transaction even when the field
			// cannot change and nothing is committed.
			RaiseDataChanging();

			// retrieve all selected rows
			using (ITransaction transaction = Application.WriteTransaction())
			{
				// check if the field can be changed
				if (MetaField.CanChange(DataInstance))
				{
					foreach (object selectedInstance in GetSelectedInstances())
					{
						// swap selection
						SwapInstance(selectedInstance);
					}

					transaction.Commit();
				}
			}

			RaiseDataChanged();
		}


		/// <summary>
		/// Returns selected instances.
		/// </summary>
		/// <returns>All selected elements in the grid control.</returns>
		public override IReadSet GetSelectedInstances()
		{
			IReadSet instances = null;
			GridView gridView = Editor.DefaultView as GridView;

			if (gridView != null && InternalData != null)
			{
				int[] selectedRowHandles = gridView.GetSelectedRows();
				Set selectedInstances = new Set();

				// DevEx bug!!!
				if (selectedRowHandles == null && InternalData.Count == 1)
				{
					// A zero-filled array of length one stands for row handle 0, the only row in
					// the list.
					selectedRowHandles = new int[1];
				}

				if (selectedRowHandles != null)
				{
					// retrieve all selected rows
					for (int i = 0; i < selectedRowHandles.Length; i++)
					{
						int rowHandle = selectedRowHandles[i];

						// Negative handles, such as group rows, stand for no data object and are
						// skipped.
						if (rowHandle >= 0)
						{
							selectedInstances.Insert(gridView.GetRow(rowHandle));
						}
					}
				}

				instances = selectedInstances;
			}
			else
			{
				// get single selection from proxy
				instances = base.GetSelectedInstances();
			}

			return instances;
		}


		/// <summary>
		/// Returns object indicated by grid index.
		/// </summary>
		/// <param name="data">Data source.</param>
		/// <param name="index">Index in grid control.</param>
		/// <returns>Object represented by handle.</returns>
		protected object GetObjectByHandle(XtraList data, int index)
		{
			object selectedObject = null;

			if (data != null)
			{
				// An index outside 0 to Count - 1 gives null instead of an exception.
				if (index >= 0 && index < data.Count)
				{
					selectedObject = data[index];
				}
			}

			return selectedObject;
		}


		/// <summary>
		/// Called when all selecetd instances are to be swapped.
		/// Subscriber shall determine type of value and perform swapping.
		/// Default implementation removes the instance if it is assigend.
		/// </summary>
		/// <param name="instance">The instance to swap selection of.</param>
		protected virtual void SwapInstance(object instance)
		{
			// ignore "empty selections"
			if (instance == null)
			{
				return;
			}

			// only swap disk values
			if(!IsRefreshing && !IsCommitting)
			{
				// retrieve the relation the value represents
				IMetaRelation relation = MetaField.Relation;

				if (relation != null && relation.CanRemove(DataInstance, instance))
				{
					IReadSet set = (IReadSet)MetaField.GetValue(DataInstance);

					// Removes only values that are actually in the field's current set, so
					// swapping an unassigned row does nothing.
					if (set != null && set.Contains(instance))
					{
						// remove the value
						relation.RemoveValue(DataInstance, instance);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Called when an event of a double click swap is issued.
		/// </summary>
		/// <param name="sender">Event sender, the GridView.</param>
		/// <param name="e">EventArgs.</param>
		private void OnDoubleClick(object sender, EventArgs e)
		{
			// Double-click swaps, like the swap key, only when EnableSwapping is set.
			if (CanHandleMessages && IsActivated && EnableSwapping)
			{
				SwapSelection();
			}
		}


		/// <summary>
		/// Called when ProcessGridKey event is issued in the grid control.
		/// </summary>
		/// <param name="sender">Sender, the grid control.</param>
		/// <param name="e">KeyEventArgs.</param>
		private void OnProcessGridKey(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool isSwapEvent = false;

			// must be no edit mode, and edit mode must be enabled
			if (CanHandleMessages && IsActivated && EnableSwapping)
			{
				// check if selection can be swapped
				switch (_swapKey)
				{
					case SwapKey.Backspace:
					{
						// Each swap key counts only when pressed alone, or with Ctrl only for
						// CtrlEnter; SwapKey.None never swaps.
						isSwapEvent = e.Modifiers == Keys.None && e.KeyCode == Keys.Back;
						break;
					}
					case SwapKey.CtrlEnter:
					{
						isSwapEvent = e.Modifiers == Keys.Control && e.KeyCode == Keys.Enter;
						break;
					}
					case SwapKey.Delete:
					{
						isSwapEvent = e.Modifiers == Keys.None && e.KeyCode == Keys.Delete;
						break;
					}
				}
			}

			if (isSwapEvent && _ignoreProcessGridKey == false)
			{
				SwapSelection();

				// do not further process this message
				e.Handled = true;
				// Blocks a second swap from key auto-repeat while the key stays down; OnKeyUp
				// clears the flag, so holding the swap key swaps the selection only once per
				// press.
				_ignoreProcessGridKey = true;
			}
		}


		/// <summary>
		/// Called when KeyUp event is issued in the grid control.
		/// </summary>
		/// <param name="sender">Sender, base window contrl.</param>
		/// <param name="e">KeyEventArgs.</param>
		protected override void OnKeyUp(object sender, KeyEventArgs e)
		{
			base.OnKeyUp(sender, e);

			// Re-arms swapping for the next key press; without this reset, OnProcessGridKey would
			// ignore every later swap key.
			_ignoreProcessGridKey = false;
		}

		
		/// <summary>
		/// Called when defining grid control columns in accordance with the
		/// search result's data source.
		/// </summary>
		/// <param name="columns"></param>
		protected void InitializeColumns(GridColumnCollection columns)
		{
			if (InternalData != null)
			{
				PropertyDescriptorCollection properties = InternalData.GetItemProperties(null);

				foreach (GridColumn column in columns)
				{
					string name = column.FieldName;

					if (InternalData.ElementFields.Contains(name))
					{
						// get the meta value for this column
						IMetaField field = InternalData.ElementFields[name];

						InitializeColumn(column, field);
					}
					else
					{
						PropertyDescriptor property = properties[name];

						if (property != null)
						{
							InitializeColumn(column, property);
						}
					}
				}
			}
		}


		/// <summary>
		/// Called when a grid column's properties are to be defined.
		/// </summary>
		/// <param name="column"></param>
		/// <param name="property"></param>
		protected void InitializeColumn(GridColumn column, PropertyDescriptor property)
		{
			if (column == null)
			{
				throw new ArgumentNullException("column");
			}

			if (property == null)
			{
				throw new ArgumentNullException("property");
			}

			IPropertyDescriptorInfo info = property as IPropertyDescriptorInfo;
			GridHelper helper = new GridHelper();

			if (info != null)
			{
				column.Caption = info.Caption;

				IMetaField metaField = info.MetaField;

				if (metaField != null)
				{
					// get repository for this field
					RepositoryItem item = helper.CreateRepositoryItem(this, metaField);

					_editor.RepositoryItems.Add(item);
					column.ColumnEdit = item;
					
					// set sorting etc. properties
					if (ReadOnly == false && metaField.IsWritable)
					{
						helper.UpdateColumnFormat(metaField, column);
					}
					else
					{
						column.Options |= ColumnOptions.CanSorted;
						column.Options |= ColumnOptions.CanFiltered;
					}
				}
				else
				{
					RepositoryItem item =  helper.CreateRepositoryItem(column);

					_editor.RepositoryItems.Add(item);
					column.ColumnEdit = item;

					helper.UpdateColumnFormat(column);
				}
			}
		}


		/// <summary>
		/// Called when a grid column's properties are to be defined.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="field">The meta field of the column's value.</param>
		protected void InitializeColumn(GridColumn column, IMetaField field)
		{
			if (column == null)
			{
				throw new ArgumentNullException("column");
			}

			if (field == null)
			{
				throw new ArgumentNullException("field");
			}

			InitializeColumnHeader(column, field);

			GridHelper helper = new GridHelper();

			// re-use existing item container, if it is a reference container
			RepositoryItem item = helper.CreateRepositoryItem(this, field);

			column.ColumnEdit = item;
			_editor.RepositoryItems.Add(item);
					
			// create editor for this column
			if (ReadOnly == false && field.IsWritable)
			{
				XtraItemAdapter itemAdapter = helper.CreateItemAdapter(column);

				// attach item adapter to line edit
				if (itemAdapter != null)
				{
					itemAdapter.Component = item;
					itemAdapter.View = InternalView;
					itemAdapter.Field = field.Name;
				}
			}
			else
			{
				column.Options |= ColumnOptions.CanSorted;
				column.Options |= ColumnOptions.CanFiltered;
			}
		}


		/// <summary>
		/// Initializes the caption and the image of the column header.
		/// </summary>
		/// <param name="column">The column to initialize.</param>
		/// <param name="field">The meta field.</param>
		protected void InitializeColumnHeader(GridColumn column, IMetaField field)
		{
			if (column == null)
			{
				throw new ArgumentNullException("column");
			}

			if (field == null)
			{
				throw new ArgumentNullException("field");
			}

			// column header
			column.Caption = field.Resources.FieldName;

			// icon
			if (field.Resources.FieldIcon != null)
			{
				IImageManager imageManager = GetImageManager(column.View);

				// special case, edit icon into header icon 
				column.ImageAlignment = StringAlignment.Near;
				// The header image index comes from the view's shared image manager, which creates
				// a list entry for the field when needed.
				column.ImageIndex = imageManager.GetImageId(field);
			}
		}


		/// <summary>
		/// Updates grid layout for BestFit after DataChanges event.
		/// </summary>
		protected override bool UpdateInitializeGridLayout()
		{
			bool hasColumns = false;
			BaseView view = _editor.DefaultView;

			// remove all item repositories and columns
			_editor.RepositoryItems.Clear();

			if (view != null)
			{
				// to create all columns not created with views DevEx bug (fixed)
				view.PopulateColumns();
				
				GridView gridView = view as GridView;
				CardView cardView = view as CardView;
				
				if (cardView != null)
				{
					// The card caption format is set before the columns are initialized; see
					// GetCaptionFormat for an example.
					cardView.CardCaptionFormat = GetCaptionFormat();
				}
				
				// deactivate internal helper
				if (InternalView != null)
				{
					// The internal view is cleared of item adapters and re-typed before the
					// columns are set up, so InitializeColumn can attach fresh adapters that
					// become active in Activate below.
					InternalView.Deactivate();
					InternalView.Adapters.Clear();
					InternalView.DataType = InternalData.ElementType;
				}

				// initialize current columns
				InitializeColumns(gridView != null ? gridView.Columns : cardView.Columns);

				// activate internal helper
				if (InternalView != null)
				{
					InternalView.Activate();
				}

				hasColumns = gridView != null ? gridView.Columns.Count > 0 : cardView.Columns.Count > 0;
			}

			return hasColumns;
		}


		/// <summary>
		/// Returns caption format.
		/// </summary>
		/// <returns>Caption format, inclusive prefix and suffix.</returns>
		protected string GetCaptionFormat()
		{
			// Example: prefix "No. ", column 1 and suffix "" give the format "No. {1}".
			return CardCaptionPrefix + "{" + CardCaptionColumn.ToString() + "}" + CardCaptionSuffix;
		}


		/// <summary>
		/// Returns an ImageManager associated with this grid column view.
		/// </summary>
		/// <param name="view">The grid view.</param>
		/// <returns>An IImageManager associated with this grid column view.</returns>
		protected IImageManager GetImageManager(ColumnView view)
		{
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}

			IImageManager imageManager = (IImageManager)_imageManagers[view];

			if (imageManager == null)
			{
				// create and maintain reference
				imageManager = new Quavito.Eva.Gui.Adapters.ImageManager();

				// attach to view
				view.Images = imageManager.ImageList;

				// One image manager per view, keyed by the view instance, and created on first
				// need.
				_imageManagers[view] = imageManager;
			}

			return imageManager;
		}


		/// <summary>
		/// Registers listeners for this view.
		/// </summary>
		/// <param name="view"></param>
		protected void RegisterView(GridView view)
		{
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}

			view.FocusedRowChanged += new FocusedRowChangedEventHandler(OnFocusedRowChanged);
			view.ShowingEditor += new CancelEventHandler(OnShowingEditor);

			view.StartSorting += new EventHandler(OnStartSorting);
			view.EndSorting += new EventHandler(OnEndSorting);

			view.CellValueChanging += new CellValueChangedEventHandler(OnCellValueChanging);
			view.CellValueChanged += new CellValueChangedEventHandler(OnCellValueChanged);

			// The cell style handler is attached only when ReadOnly is false. UnregisterView
			// checks the same flag, so ReadOnly must not change between register and unregister.
			if (ReadOnly == false)
			{
				view.RowCellStyle += new RowCellStyleEventHandler(OnRowCellStyle);
			}

			// Read-only grids also give up the Tab key, so it moves focus out of the grid instead
			// of between cells.
			view.OptionsBehavior.Editable = !ReadOnly;
			view.OptionsNavigation.UseTabKey = !ReadOnly;
		}


		/// <summary>
		/// Unregisters listeners for this view.
		/// </summary>
		/// <param name="view"></param>
		protected void UnregisterView(GridView view)
		{
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}

			if (ReadOnly == false)
			{
				view.RowCellStyle -= new RowCellStyleEventHandler(OnRowCellStyle);
			}

			view.FocusedRowChanged -= new FocusedRowChangedEventHandler(OnFocusedRowChanged);
			view.ShowingEditor -= new CancelEventHandler(OnShowingEditor);

			view.StartSorting -= new EventHandler(OnStartSorting);
			view.EndSorting -= new EventHandler(OnEndSorting);

			view.CellValueChanging -= new CellValueChangedEventHandler(OnCellValueChanging);
			view.CellValueChanged -= new CellValueChangedEventHandler(OnCellValueChanged);

			// Only views that got a header icon own an image manager here. It is disposed and
			// dropped together with the view.
			if (_imageManagers.Contains(view))
			{
				IImageManager imageManager = (IImageManager)_imageManagers[view];

				imageManager.Dispose();
				_imageManagers.Remove(view);
			}
		}


		/// <summary>
		/// Called when a grid view is registered.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event argument.</param>
		private void OnViewRegistered(object sender, ViewOperationEventArgs e)
		{
			if (CanHandleMessages)
			{
				GridView view = e.View as GridView;

				if (view != null)
				{
					RegisterView(view);
				}
			}
		}


		/// <summary>
		/// Called when a grid view is removed.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event argument.</param>
		private void OnViewRemoved(object sender, ViewOperationEventArgs e)
		{
			if (CanHandleMessages)
			{
				GridView view = e.View as GridView;

				if (view != null)
				{
					UnregisterView(view);
				}
			}
		}


		/// <summary>
		/// Called when focus of the grid view has changed.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event argument.</param>
		private void OnFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			if (CanHandleMessages)
			{
				// Only real row changes are reported; equal handles do not raise SelectionChanged.
				if (e.PrevFocusedRowHandle != e.FocusedRowHandle)
				{
					GridHelper helper = new GridHelper();
					object oldSelection = helper.GetObjectByHandle(_editor, e.PrevFocusedRowHandle);
					object newSelection = helper.GetObjectByHandle(_editor, e.FocusedRowHandle);

					RaiseSelectionChanged(oldSelection, newSelection);
				}
			}
		}


		/// <summary>
		/// Called when grid control requires style pf a cell.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event argument.</param>
		private void OnRowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			// do not process disabled cells in read-only grids, this is manged by OnShowingEditor
			if (CanHandleMessages && EnableDynamicStyles && ReadOnly == false)
			{
				GridView view = sender as GridView;

				if (view != null)
				{
					GridColumn column = e.Column;
					
					// set default style in all cases
					e.CellStyle = _defaultStyle;

					// read-only
					if (column == null || column.ReadOnly)
					{
						e.CellStyle = _disabledStyle;
					}					
					// check column (not whole row) status
					else if (column != null)
					{
						bool canEdit = CanEditCell(column);

						if (canEdit == false)
						{
							e.CellStyle = _disabledStyle;
						}
					}

					// if column is writable, check if we must highlight undefined mandatory value
					if (e.CellStyle == _defaultStyle)
					{
						// Only writable cells in an enabled row are highlighted, and only while
						// they have no value.
						if (IsMandatoryCell(column) == true)
						{
							// re-color cell
							string cellValue = Convert.ToString(view.GetRowCellValue(e.RowHandle, column));

							// no contents, display mandatory color
							if (cellValue == null || cellValue.Length == 0)
							{
								e.CellStyle = _mandatoryStyle;
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Called when grid control presents an editor to the user.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event argument.</param>
		private void OnShowingEditor(object sender, CancelEventArgs e)
		{
			if (CanHandleMessages)
			{
				BaseView focusedView = _editor.KeyboardFocusView;
				GridView gridFocusedView = focusedView as GridView;

				// no edit in read only grid controls
				if (ReadOnly)
				{
					// In read-only grids every editor is cancelled, regardless of column.
					e.Cancel = true;
				}
				// check if we can edit this cell
				else if (gridFocusedView != null)
				{
					// cancel edit in read only columns
					if (gridFocusedView.FocusedColumn == null || gridFocusedView.FocusedColumn.ReadOnly)
					{
						e.Cancel = true;
					}
					// check if specific cell can be edited
					else if (gridFocusedView.FocusedColumn != null)
					{
						bool canEdit = CanEditCell(gridFocusedView.FocusedColumn);

						// cancel if editing is not allowed in this cell
						e.Cancel = !canEdit;
					}
				}
			}
		}


		/// <summary>
		/// Checks if the value of the specified cell can be modified.
		/// </summary>
		/// <param name="column">The column of the cell.</param>
		/// <returns>True if the value of the specified cell can be modified, false if not.</returns>
		private bool CanEditCell(GridColumn column)
		{
			// Stays editable when nothing is selected or the column has no meta field and no
			// property info.
			bool canEdit = true;
			string name = column.FieldName;
			// Editability is checked against the current selection, not the row being painted, so
			// OnRowCellStyle colours every row as the focused row allows.
			object dataInstance = CurrentSelection;

			if (dataInstance != null)
			{
				// get the meta value for this column
				if (InternalData.ElementFields.Contains(name))
				{
					IMetaField field = InternalData.ElementFields[column.FieldName];
					IMetaClass elementClass = InternalData.ElementClass;

					// The editing event and the CanChange check run inside one read transaction,
					// so both see the same state.
					using (Application.ReadTransaction())
					{
						bool raise = RaiseEditingField(elementClass, dataInstance, field);

						// Either a listener vetoing through RaiseEditingField or the meta field
						// forbidding the change makes the cell read-only.
						canEdit = raise && field.CanChange(dataInstance);
					}
				}
				// check item properties
				else
				{
					PropertyDescriptorCollection properties = InternalData.GetItemProperties(null);
					IPropertyDescriptorInfo info = properties[name] as IPropertyDescriptorInfo;

					// element class property descriptor info
					if (info != null)
					{
						canEdit = info.CanChange(dataInstance);
					}
				}
			}

			return canEdit;
		}


		/// <summary>
		/// Checks if the value of the specified cell is mandatory.
		/// </summary>
		/// <param name="column">The column of the cell.</param>
		/// <returns>True if the value of the specified cell is mandatory, false if not.</returns>
		private bool IsMandatoryCell(GridColumn column)
		{
			bool isMandatory = false;
			string name = column.FieldName;
			
			// get the meta value for this column
			if (InternalData.ElementFields.Contains(name))
			{
				IMetaField field = InternalData.ElementFields[name];

				// check for mandatory value field
				isMandatory = ValueAdapter.IsMandatoryMessageField(field);
			}

			return isMandatory;
		}


		/// <summary>
		/// Called when column sorting is about to start.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event argument.</param>
		private void OnStartSorting(object sender, EventArgs e)
		{
			if (CanHandleMessages)
			{
				// Remembers the row object, not the row handle, because sorting changes handles.
				// OnEndSorting compares objects by reference to decide whether a selection change
				// must be raised.
				_beginSortSelection = CurrentSelection;
			}
		}


		/// <summary>
		/// Called when column sorting has finished.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event argument.</param>
		private void OnEndSorting(object sender, EventArgs e)
		{
			if (CanHandleMessages)
			{
				object newSelection = CurrentSelection;

				try
				{
					if (_beginSortSelection != newSelection)
					{
						// sorting teminated selection change, propagate selection change
						RaiseSelectionChanged(_beginSortSelection, newSelection);
					}
				}
				finally
				{
					// Always cleared, even if a selection listener throws, so a stale object never
					// feeds the next sort's comparison.
					_beginSortSelection = null;
				}

				GridView view = sender as GridView;

				if (view != null && view.GroupedColumns.Count == 0)
				{
					// clear group panel, it is obsolete
					view.OptionsView.ShowGroupPanel = false;
				}
			}
		}


		/// <summary>
		/// Called when an element's value is to change.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Event arguments.</param>
		private void OnCellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			if (CanHandleMessages)
			{
				RaiseDataChanging();
			}
		}


		/// <summary>
		/// Called when an element's value has changed.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Event arguments.</param>
		private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (CanHandleMessages)
			{
				RaiseDataChanged();

				// update the summary item's display text for this column
				UpdateSummaryItem(e.Column);
			}
		}


		/// <summary>
		/// Updates the summary item's display text for this column.
		/// </summary>
		/// <param name="column">The column the value has changed in.</param>
		protected void UpdateSummaryItem(GridColumn column)
		{
			if (column == null)
			{
				throw new ArgumentNullException("column");
			}

			// special case handling to force re-calc
			SummaryItemType oldType = column.SummaryItem.SummaryType;

			switch (oldType)
			{
				case SummaryItemType.Count:
				case SummaryItemType.None:
				{
					break;
				}
				default:
				{
					GridView view = column.View as GridView;

					if (view != null && view.OptionsView.ShowFooter)
					{
						// Wraps the column's own format string as a composite format, e.g. "n2"
						// becomes "{0:n2}", so the footer value is shown like the cells.
						string displayFormat = "{0:" + column.DisplayFormat.FormatString + "}";

						// Setting the summary type to None and then back to the previous type
						// makes the grid recalculate the footer value after a cell edit. Count and
						// None are skipped above because the edited value does not change them.
						column.SummaryItem.SummaryType = SummaryItemType.None;
						column.SummaryItem.SummaryType = oldType;
						column.SummaryItem.DisplayFormat = displayFormat;
					}
					break;
				}
			}
		}

		
		/// <summary>
		/// Called to assign new datasource.
		/// </summary>
		/// <param name="data"></param>
		protected override void SetDataSource(BindingList data)
		{
			_editor.DataSource = data;
		}


		/// <summary>
		/// Block update of grid layout.
		/// </summary>
		protected override void BeginUpdateGridLayout()
		{
			_editor.BeginUpdate();
		}


		/// <summary>
		/// Release update of grid layout.
		/// </summary>
		protected override void EndUpdateGridLayout()
		{
			_editor.EndUpdate();

			GridView gridView = _editor.DefaultView as GridView;

			// BestFit runs after EndUpdate, so the column widths are measured on the updated
			// layout. Card views are not affected.
			if (AutoBestFit && gridView != null)
			{
				GridColumnCollection columns = gridView.Columns;

				for (int i = 0; i < columns.Count; i++)
				{
					columns[i].BestFit();
				}
			}
		}


		/// <summary>
		/// Called when mouse button is pressed.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event argument.</param>
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (CanHandleMessages)
			{
				// workaround for implicit selection of grid control's subsequent rows
				if (e.Button == MouseButtons.Right)
				{
					Point point = new Point(e.X, e.Y);
					BaseView baseView = _editor.GetViewAt(point);
					GridView gridView = baseView as GridView;

					if (gridView != null)
					{
						DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = gridView.CalcHitInfo(point);

						if (info.InRow && info.RowHandle >= 0)
						{
							int[] selected = gridView.GetSelectedRows();

							// Right-click on an unfocused row, or when nothing is selected, makes
							// that row the only selection, so the context menu acts on the clicked
							// row. A right-click inside an existing selection keeps it.
							if (gridView.FocusedRowHandle != info.RowHandle || selected == null || selected.Length == 0)
							{
								// BeginSelection and EndSelection group the clear, focus and
								// select steps into one selection change.
								gridView.BeginSelection();
								gridView.ClearSelection();
								gridView.FocusedRowHandle = info.RowHandle;
								gridView.SelectRow(info.RowHandle);
								gridView.EndSelection();
							}
						}
					}
				}
			}

			base.OnMouseUp(sender, e);
		}


		/// <summary>
		/// Called when the anchor control wants to display a context menu.
		/// </summary>
		/// <param name="point">Where to show the context menu.</param>
		protected override void OnShowContextMenu(Point point)
		{
			ICommandCollection commandList = new CommandCollection();
			ICommandContext commandContext = null;

			// Create list of commands to be displayed in menu, note that
			// controllers partipating in menu have already added their
			// commands in their OnBindComponent method, thus, the container
			// already contains the adapter's standard commands.
			if (CommandCreationStrategy != null)
			{
				// controllers can change/remove existing commands, or
				// display non-focus sensitive commands, depending on which
				// command creation strategy is used
				commandContext = CommandCreationStrategy.CreateCommandContext(commandList);
			}

			// No menu is shown without a creation strategy, or when the strategy gives no context.
			if (commandContext != null)
			{
				this.ShowContextMenu(commandList, commandContext, point);
			}
		}


		/// <summary>
		/// Called when an eternal commit request is fired by the search results
		/// controller. Swallow external commits (e.g. by closing the form or re-executing
		/// the search results controller).
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event argument.</param>
		protected override void OnExternalCommit(object sender, XtraItemAdapterEventArgs e)
		{
			BaseView focusedView = _editor.KeyboardFocusView;

			// post a last editor commit
			if (focusedView != null)
			{
				// PostEditor writes the value of the open cell editor into the data before the
				// external commit goes on.
				focusedView.PostEditor();
			}
		}


		/// <summary>
		/// Called when grid control has focus.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event argument.</param>
		private void OnGridFocused(object sender, EventArgs e)
		{
			// store original 'blind' spot color
			_originalBackColor = Editor.Styles["Empty"].BackColor;
			// The empty area of the grid takes the active colour while the grid has focus.
			Editor.Styles["Empty"].BackColor = this.StyleController.ActiveBackColor;
		}


		/// <summary>
		/// Called when grid control lost focus.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event argument.</param>
		private void OnGridLostFocus(object sender, EventArgs e)
		{
			// reset the original 'blind' spot color
			Editor.Styles["Empty"].BackColor = _originalBackColor;
		}
	}
}
