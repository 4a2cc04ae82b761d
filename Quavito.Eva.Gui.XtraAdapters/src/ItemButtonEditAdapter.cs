using System;
using DevExpress.XtraEditors;

using DevExpress.XtraEditors.Controls;

using DevExpress.XtraEditors.Repository;
using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Eva.Gui.XtraAdapters.Forms;
using Quavito.Gui;
using System.Windows.Forms;
using System.Globalization;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace Quavito.Eva.Gui.XtraAdapters
{
	public abstract class ItemButtonEditAdapter : XtraItemAdapter, IValueSetContext, IVisibilityConfiguration
	{
		#region constructors
		/// <summary>
		/// Values are written to the field only when the editor loses focus, unless CommitType is
		/// changed before activation.
		/// </summary>
		protected ItemButtonEditAdapter(RepositoryItem item) : base(item)
		{
			base.CommitType = CommitType.OnFocusOut;
		}
		#endregion

		#region methods
		protected override void OnUnbindComponent()
		{
			// re-enable all buttons of the repository item
			foreach(EditorButton button in _item.Buttons)
				button.Enabled = true;

			base.OnUnbindComponent ();
		}

		protected override void OnActivate()
		{
			base.OnActivate();

			_item.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(OnButtonPressed);
			// Key handling is hooked on the repository item, so it reaches every in-place editor
			// that the item creates.
			_item.KeyUp         += new KeyEventHandler(OnKeyUp);
		}
	
		protected override void OnDeactivate()
		{
			_item.ButtonPressed -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(OnButtonPressed);
			_item.KeyUp         -= new KeyEventHandler(OnKeyUp);

			base.OnDeactivate ();
		}

		protected override void OnRefresh()
		{
			object dataInstance = DataInstance;
			string textValue    = "";


			if(Editor!=null)
			{
				if(dataInstance!=null)
				{
					textValue = Formatter.Format(FormatType.Text,dataInstance);
					// The value read here is discarded and has no use in this method.
					MetaField.GetValue(dataInstance);
				}
				Editor.Text = textValue;
			}
		
			// reset displayed values so that lookup is recreated
			_valueDictionary = null;
		}

		
		
		protected override void OnRefreshProperties()
		{
			base.OnRefreshProperties ();
			// Buttons follow the read-only state because the repository item is shared by every
			// cell editor.
			foreach(EditorButton button in _item.Buttons)
				button.Enabled = !ReadOnly;
		}
		
		/// <summary>
		/// Unlike the standalone adapter, no selection events are raised and no autocomplete or
		/// error coloring is applied.
		/// </summary>
		protected override bool OnCommit()
		{
			bool    accept      = false;
			bool    exactMatch  = false;
			object  newValue    = null;

			// we found the exact match
			if(_newSelectionSet)
			{
				// force as exact match
				newValue         = _newSelection;
				exactMatch       = true;
				
				// clear forced selection
				_newSelectionSet = false;
				_newSelection    = null;
			}
			else
				// find value by matching input pattern and selection set
				newValue = LookupValue(ref exactMatch);

			// if we have found a value
			if(exactMatch)
			{
				object currentValue = CurrentSelection;

				// has our selection changed?
				if(currentValue!=newValue)
					MetaField.SetValue(DataInstance,newValue);

				accept = true;
			}

			// acceptance state
			return accept;
		}

		/// <summary>
		/// Returns the single value matching the text. An exact match wins over prefix matches; a
		/// prefix match counts only when it is the only one. Ambiguous or unmatched text returns
		/// null with singleMatch false. Empty text counts as a single match with null.
		/// </summary>
		private object LookupValue(ref bool singleMatch)
		{
			string text  = Editor.Text;
		    object match = null;

			// default to single match on no match
			singleMatch = true;

			// do we have text to perform search
			if(text!=null && text.Length>0)
			{
				// to count multi matching
				int entries  = 0;
				int partials = 0;

				// store matching entries
				object partial = null;
				object entry   = null;

				singleMatch = false;

				// first access
				if(_valueDictionary==null)
					_valueDictionary = CreateValueDictionary();

				// ensure case-insensitivity
				if(CaseSensitive!=true)
					text = text.ToLower(CultureInfo.CurrentCulture);

				// compare with know values
				foreach(DictionaryEntry item in _valueDictionary)
				{
					// value is allready formatted
					string value = (string)item.Key;

					// can we find a partial match
					if(value.StartsWith(text))
					{
						// remember first value and count entries
						partial = item.Value;
						partials ++;
					}

					// can we find an exact match
					if(value==text)
					{
						// remember first value and count entries
						entry = item.Value;
						entries ++;
					}

					// multiple entries of a full match exit
					if(entries>1)
						break;
				}

				// test for new single partial match
				if(entries==0 && partials==1)
				{
					match       = partial;
					singleMatch = true;
				}
				
				// test for new single full match
				if(entries==1)
				{
					match  = entry;
					singleMatch = true;
				}
			}
			return match;
		}
		
		/// <summary>
		/// A list instead of a hashtable, so that several values with the same formatted text are
		/// all counted as candidates.
		/// </summary>
		private ArrayList CreateValueDictionary()
		{
			IReadSet    valueSet = MetaField.GetValueSet(DataInstance);
			ArrayList   values   = new ArrayList(valueSet.Count);

			// create reverse lookup
			foreach(object value in valueSet)
			{
				string text = Formatter.Format(FormatType.Edit,value);

				// ensure case-insensitivity
				if(CaseSensitive!=true)
					text = text.ToLower(CultureInfo.CurrentCulture);

				// enter into our dictionary
				values.Add(new DictionaryEntry(text,value));
			}

			return values;
		}
		#endregion

		#region properties
		/// <summary>
		/// Defines whether the bound value set can be extended.
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Defines whether the bound value set can be extended.")]
		public bool AllowCreate
		{
			get
			{
				bool create = _allowCreate;
				// additional restrictions apply
				if(create && MetaField!=null)
				{
					using(Application.ReadTransaction())
						create &= MetaField.Relationship.CanCreate(DataInstance);
				}
				return create;
			}
			set
			{
				_allowCreate=value;
			}
		}

		[DefaultValue(false)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Description("Defines whether elements of the bound value set can be deleted.")]
		public bool AllowDelete
		{
			get { return _allowDelete; }
			set { _allowDelete = value; }
		}

		/// <summary>
		/// Defines whether elements of the bound value set can be edited.
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Description("Defines whether elements of the bound value set can be edited.")]
		public bool AllowEdit
		{
			get { return _allowEdit; }
			set { _allowEdit = value; }
		}

		[DefaultValue("Default")]
		[Browsable(true)]
		[Description("Determines the visibility context of this adapter. Only elements of the specified context will be shown.")]
		public string Visibility
		{
			get
			{
				return _visibility;
			}
			set
			{
				_visibility = value;
			}
		}
		#endregion

		#region IValueSetContext
		IReadSet IValueSetContext.ValueSet
		{
			get
			{
				IReadSet   valueSet = MetaField.GetValueSet(DataInstance);
				
				// filter away values not matching the select pattern
				if(IsUncommitted)
				{
					LookupService lookup = new LookupService(TargetClass,CaseSensitive);
					// Here the filtered set replaces the full set even when it is empty, so the
					// popup may show no entries.
					valueSet = lookup.Filter(valueSet,Editor.Text);
				}
				return valueSet;
			}
		}

		void IValueSetContext.Close()
		{
		}

		#endregion

		#region IUIAdapter
		/// <summary>
		/// Returns null while the adapter is inactive instead of reading the field.
		/// </summary>
		public object CurrentSelection
		{
			get
			{
				object selection = null;
				if(IsActivated)
					selection = MetaField.GetValue(DataInstance);
				return selection;
			}
		}

		/// <summary>
		/// Determines when data is committed to assinged field.
		/// </summary>
		[DefaultValue(CommitType.OnFocusOut)]
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Determines when data is committed to assinged field.")]
		public new CommitType CommitType
		{
			get { return base.CommitType; }
			set
			{
				if(IsActivated)
					throw new InvalidOperationException("Adapter must be deactivated first.");
				base.CommitType = value;
			}
		}
		#endregion

		#region XtraBoundAdapter implementation
		/// <summary>
		/// The editor currently displaying the repository item.
		/// </summary>
		protected abstract BaseEdit Editor
		{
			get;
		}

		/// <summary>
		/// Determines if manually entered values will be compared case sensitive.
		/// </summary>
		[DefaultValue(false)]
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Determines if manually entered values will be compared case sensitive.")]
		public bool CaseSensitive
		{
			get { return _caseSensitive; }
			set { _caseSensitive = value; }
		}

		protected override RepositoryItem Item
		{
			get { return _item;	}
			set
			{
				if(value==null)
					throw new ArgumentNullException("value");
				if(!(value is RepositoryItemButtonEdit))
					throw new ArgumentException("Adapter can only be bound to "+(typeof(RepositoryItemButtonEdit)).Name+" and derived controls.");					
				_item = (RepositoryItemButtonEdit)value;
			}
		}
		#endregion

		#region private methods
		/// <summary>
		/// Opens a popup displaying a non-modal ValueSetForm for the possible 
		/// selection of the field.
		/// </summary>
		private void OpenPopup()
		{
			// default popup open state
			if(MetaField.IsRelationship && IsAssigned)
			{
				ValueSetForm		   form      = null;
				DevExpress.XtraEditors.BaseEdit editor	   = Editor;
				object                 oldSelection = null;
				IReadSet			   valueSet;

				// aquire valueSet and current selection
				using(ITransaction transaction=Application.ReadTransaction())
				{
					// compute value set using filter
					valueSet     = ((IValueSetContext)this).ValueSet;
					oldSelection = MetaField.GetValue(DataInstance);

					// we found the exact match
					if(valueSet.Count==1 && !AllowCreate)
					{
						// force as exact match
						_newSelection    = valueSet[0];
						_newSelectionSet = true;
					}
					else
						// create popup form
						form  = new ValueSetGrid(this);
				}

				// display popup form
				if(form!=null)
				{
					using(form)
					{
						RegionValidator rv = new RegionValidator();
						Point  pos  = rv.GetValidPoint(editor,form);

						form.SetDesktopLocation(pos.X,pos.Y);

						// ensure updated value
						form.ShowDialog(editor);

						// Only a pick that differs by reference from the stored value is forced
						// for the next commit.
						if(form.Selection!=oldSelection)
						{	
							_newSelection    = form.Selection;
							_newSelectionSet = true;
						}
					}
				}

				if(_newSelectionSet)
					OnEditValueChanged(this,EventArgs.Empty);
			}
		}
		#endregion

		#region private properties
		private IMetaClass TargetClass
		{
			get { return MetaField.Reference.TargetClass; }
		}

		private IFieldFormatter Formatter
		{
			get { return MetaField.Formatter; }
		}
		#endregion

		#region private implementation

		private void OnButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if(CanHandleMessages)
			{
				switch(e.Button.Kind)
				{
					case DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis:
						OpenPopup();
						break;

					case DevExpress.XtraEditors.Controls.ButtonPredefines.Delete:
						Editor.Text = "";
						break;
				}	// switch
			}	// if
		}

		/// <summary>
		/// Processes key up for drop down.
		/// </summary>
		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			if(CanHandleMessages)
			{
				// check for F4 keystroke to activate popup
				if(e.KeyCode ==Keys.F4)
				{
					OpenPopup();
					e.Handled = true;
				}
			}
		}
		#endregion

		#region private member
		bool		_allowCreate      = true;
		bool		_allowDelete      = false;
		bool		_allowEdit        = true;
		
		string      _visibility       = "Default";
		ArrayList	_valueDictionary  = null;

		bool    	_newSelectionSet  = false;
		object  	_newSelection     = null;
		
		bool		_caseSensitive    = false;

		RepositoryItemButtonEdit    _item = null;
		#endregion
	}
}
