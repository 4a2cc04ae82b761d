using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Gui.DragDrop;
using Quavito.Eva.Gui.XtraAdapters.Forms;

using Quavito.Collections;
using Quavito.Gui;


namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// An adapter for a <see cref="DevExpress.XtraEditors.ButtonEdit"/>.
	/// </summary>
	/// <remarks>
	/// 	<para><i>Inherited Class: <see href="AdapterBase.xml" path="/Type/Docs/*" /></i></para>
	/// </remarks>
	public class ButtonEditAdapter : XtraValueSelectionAdapter, IValueSetContext, IVisibilityConfiguration, IDragDropAdapter
	{
		#region constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		protected ButtonEditAdapter()
		{
			// Values are written to the field only when the editor loses focus, unless CommitType
			// is changed before activation.
			base.CommitType = CommitType.OnFocusOut;
			_formType  = typeof(ValueSetGrid);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		protected ButtonEditAdapter(Type formType)
			: this()
		{
			if(formType==null)
				throw new ArgumentNullException("formType");
			// The type must have a constructor taking this adapter as its only argument, because
			// OpenPopup creates it through Activator.CreateInstance with { this }.
			_formType = formType;
		}
		#endregion

		#region methods

		protected override void OnUnbindComponent()
		{
			// re-enable all buttons of the editor
			foreach(EditorButton button in _editor.Properties.Buttons)
				button.Enabled = true;

			base.OnUnbindComponent();
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			// A new helper is created on every activation and released on deactivation, so
			// DragDropHelper is null while the adapter is inactive.
			_dragDropHelper = new DragDropHelper(this);
			_dragDropHelper.RegisterEvents();
			_editor.ButtonPressed += new ButtonPressedEventHandler(OnButtonPressed);
		}
	
		protected override void OnDeactivate()
		{
			// Removing a freshly created delegate works because delegate equality compares target
			// and method, so the handler added in OnActivate is really detached.
			_editor.ButtonPressed -= new ButtonPressedEventHandler(OnButtonPressed);
			_dragDropHelper.UnregisterEvents();
			_dragDropHelper = null;
			base.OnDeactivate();
		}

		protected override void OnRefresh()
		{
			object dataInstance = DataInstance;
			object currentValue = null;
			string textValue    = "";
			

			UpdateFormatting(dataInstance);
			if(dataInstance!=null)
			{
				textValue    = Formatter.Format(FormatType.Text,dataInstance);
				currentValue = MetaField.GetValue(dataInstance);
			}

			// Changing and Changed are raised only when the field value differs by reference from
			// the current selection; the text is updated between the two events so that listeners
			// see the old text during Changing and the new text after.
			if(CurrentSelection!=currentValue)
				RaiseSelectionChanging(TargetClass,CurrentSelection,TargetClass,currentValue);

			// format and display the new text
			Editor.Text = textValue;

			if(CurrentSelection!=currentValue)
				RaiseSelectionChanged(TargetClass,currentValue);

			// ensure that the text is completely visible
			_editor.Select(0,0);
			// Selecting 0,0 and scrolling puts the start of a long text in view instead of its
			// end.
			_editor.ScrollToCaret();

			// reset displayed values so that lookup is recreated
			_valueDictionary = null;
		}
		
		protected override bool OnCommit()
		{
			bool    accept = false;
			bool    exactMatch = false;
			object  newValue = null;

			// we found the exact match
			if(_newSelectionSet)
			{
				// force as exact match
				newValue     = _newSelection;
				exactMatch   = true;
				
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
				// Empty text gives exactMatch true with a null value, so clearing the editor
				// clears the field.
				object currentValue = CurrentSelection;

				// has our selection changed?
				if(currentValue!=newValue)
				{
					RaiseSelectionChanging(TargetClass,currentValue,TargetClass,newValue);

					// set selected value
					MetaField.SetValue(DataInstance,newValue);

					RaiseSelectionChanged(TargetClass,newValue);
				}
				// Autocomplete: if the formatted value is longer than the typed text, the added
				// tail is selected. Typing "ber" and matching "Berlin" shows "Berlin" with "lin"
				// selected, so further typing replaces it.
				string formatted = Formatter.FormatValue(FormatType.Edit,newValue);
				string text      = Editor.Text;

				Editor.Text = formatted;
				if(formatted!=null && text!=null && formatted.Length>text.Length)
				{
					int pos   = text.Length;
					int count = formatted.Length - pos;

					_editor.Select(pos,count);
				}
				
				// indicator for accepted input
				SetEditorColor(newValue);
				accept = true;
			}

			// acceptance state
			return accept;
		}

		/// <summary>
		/// Marks a mandatory field left empty with the error back color and keeps the original
		/// color so it can be restored once. Color.Empty means nothing is saved yet.
		/// </summary>
		private void SetEditorColor(object value)
		{
			if(value==null && MetaField.IsMandatory)
			{
				if(_restoreColor==Color.Empty)
					_restoreColor = _editor.BackColor;
				_editor.BackColor = StyleController.ErrorBackColor;
			}
			else
			{
				if(_restoreColor!=Color.Empty)
				{
					_editor.BackColor = _restoreColor;
					_restoreColor     = Color.Empty;
				}
			}
		}

		/// <summary>
		/// Returns the single value matching the text. An exact match wins over prefix matches; a
		/// prefix match counts only when it is the only one. With several matches, or none,
		/// singleMatch is false and null is returned, so the commit is rejected. Empty text counts
		/// as a single match with null.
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
				// The loop stops early only after a second exact match. Prefix counts are needed
				// only while there are no exact matches.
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

				// compare with known values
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
		/// Builds a list of (formatted edit text, value) pairs. A list is used instead of a
		/// hashtable because several values may format to the same text, and duplicates must be
		/// counted as ambiguous.
		/// </summary>
		private ArrayList CreateValueDictionary()
		{
			IReadSet    valueSet = MetaField.GetValueSet(DataInstance);
			ArrayList   values   = new ArrayList(valueSet.Count);

			// create reverse lookup
			foreach(object value in valueSet)
			{
				string text = Formatter.FormatValue(FormatType.Edit,value);

				// ensure case-insensitivity
				if(CaseSensitive!=true)
					text = text.ToLower(CultureInfo.CurrentCulture);

				// enter into our dictionary
				values.Add(new DictionaryEntry(text,value));
			}

			return values;
		}
		#endregion

		#region IValueSetContext
		bool IValueSetContext.AllowCreate
		{	get { return AllowCreate; }
		}

		bool IValueSetContext.AllowDelete
		{	get { return AllowDelete; }
		}

		bool IValueSetContext.AllowEdit
		{	get { return AllowEdit;	  }
		}
		
		/// <summary>
		/// While the text is uncommitted, the set is narrowed to entries matching the text. If
		/// nothing matches, the whole set is kept so the popup is never empty.
		/// </summary>
		IReadSet IValueSetContext.ValueSet
		{
			get
			{
				IReadSet   valueSet = MetaField.GetValueSet(DataInstance);

				// filter away values not matching the select pattern
				if(IsUncommitted)
				{
					LookupService lookup = new LookupService(TargetClass,CaseSensitive);
					IReadSet      match  = lookup.Filter(valueSet,Editor.Text);

					if(match.Count>0)
						valueSet = match;
				}
				return valueSet;
			}
		}

		void IValueSetContext.Close()
		{
		}
		#endregion

		#region properties

		/// <summary>
		/// Defines whether the bound value set can be extended.
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Description("Defines whether the bound value set can be extended.")]
		public bool AllowCreate
		{
			get
			{
				bool create = _allowCreate;
				// additional restriction applies
				if(IsActivated && IsAssigned)
				{
					// The read transaction covers the CanCreate check on the data model, which
					// runs only when the adapter is activated and assigned.
					using(Application.ReadTransaction())
						create &= MetaField.Reference.CanCreate(DataInstance);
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
		[DefaultValue(false)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Description("Defines whether elements of the bound value set can be edited.")]
		public bool AllowEdit
		{
			get { return _allowEdit; }
			set { _allowEdit = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DragDropHelper DragDropHelper
		{
			get { return _dragDropHelper; }
		}

		/// <summary>
		/// Enables This Adapter to be a Drag&amp;Drop Source.
		/// </summary>
		[DefaultValue(false)]
		[Browsable(true)]
		[Category("Behaviour")]
		[Description("Enables This Adapter to be a Drag&Drop Source.")]
		public virtual bool AllowDrag
		{
			set
			{
				if(IsActivated)
					throw new InvalidOperationException("Adapter must be deactivated first.");
				_allowDrag  = value;
			}
			get { return _allowDrag; }
		}

		/// <summary>
		/// Enables This Adapter to be a Drag&amp;Drop Target.
		/// </summary>
		[DefaultValue(false)]
		[Browsable(true)]
		[Category("Behaviour")]
		[Description("Enables This Adapter to be a Drag&Drop Target.")]
		public virtual bool AllowDrop
		{
			set
			{
				if(IsActivated)
					throw new InvalidOperationException("Adapter must be deactivated first.");
				_allowDrop = value;
			}
			get { return _allowDrop; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IReadSet DragDropValues
		{
			get
			{
				Set values = new Set();

				if(DataInstance!=null && MetaField!=null)
				{
					using(MetaField.Application.ReadTransaction())
					{
						object value = MetaField.GetValue(DataInstance);

						// A null field value yields null instead of an empty set.
						if(value==null)
							values = null;
						else
							values.Insert(value);
					}
				}
				return values;
			}
		}

		public virtual IMetaField GetMetaField(int posX, int posY,bool asTarget, Type[] sourceTypes)
		{
			IMetaField result = MetaField;
			if(asTarget)
			{
				Type targetType;

				if(MetaField.IsRelationship)
					targetType = MetaField.Relationship.TargetType;
				else
					targetType = MetaField.Type;

				foreach(Type s in sourceTypes)
				{
					// Any single source type that cannot be assigned to the field or relationship
					// target type rejects the whole drop with null. An empty sourceTypes array
					// keeps the field.
					if(targetType.IsAssignableFrom(s)==false)
						result = null;
				}
			}
			return result;
		}

		public virtual object GetDataInstance(int posX, int posY, bool asTarget)
		{
			return DataInstance;
		}

		void IDragDropAdapter.RaiseDataChanged()
		{
			RaiseDataChanged();
		}

		void IDragDropAdapter.RaiseDataChanging()
		{
			RaiseDataChanging();
		}

		#region IApplicationBoundObject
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

		#region IVisibilityConfiguration
		[DefaultValue("Default")]
		[Browsable(true)]
		[Description("Determines the visibility context of this adapter. Only elements of the specified context will be shown.")]
		public string Visibility
		{
			get
			{
				return _visbilityContext;
			}
			set
			{
				if(IsActivated)
					throw new InvalidOperationException("Adapter must be deactivated first.");
				_visbilityContext = value;
			}
		}
		#endregion
		#endregion

		#region XtraBoundAdapter implementation
		protected override BaseEdit Editor
		{
			get { return _editor; }
			set
			{
				if(value==null)
					throw new ArgumentNullException("value");
				if(!(value is ButtonEdit))
					throw new ArgumentException("Adapter can only be bound to "+(typeof(ButtonEdit)).Name+" and derived controls.");
				_editor = (ButtonEdit)value;
			}
		}
		#endregion

		#region protected
		/// <summary>
		/// Opens a popup displaying a non-modal ValueSetForm for the possible 
		/// selection of the field.
		/// </summary>
		protected void OpenPopup(bool acceptSingleMatch)
		{
			// default popup open state
			if(MetaField.IsRelationship && IsAssigned)
			{
				ValueSetForm form         = null;
				object       oldSelection = null;
				IReadSet     valueSet;

				// aquire valueSet and current selection
				using(ITransaction transaction=Application.ReadTransaction())
				{
					// compute value set using filter
					valueSet     = ((IValueSetContext)this).ValueSet;
					oldSelection = MetaField.GetValue(DataInstance);

					// we found the exact match
					if(valueSet.Count==1 && (acceptSingleMatch||!AllowCreate))
					{
						// force as exact match
						_newSelection    = valueSet.Head;
						_newSelectionSet = true;
					}
					else
					{
						string oldMatch = Formatter.FormatValue(FormatType.Edit,oldSelection);
						string entry    = Editor.Text;

						// If the typed text no longer prefixes the stored value, the popup result
						// is forced as a new selection even when it equals the old one, so the
						// commit does not fall back to matching the stale text.
						if(oldMatch.StartsWith(entry)==false)
							_newSelectionSet = true;

						// create popup form
						form  = (ValueSetForm)Activator.CreateInstance(_formType,new object[] {this});
					}
				}

				// display popup form
				if(form!=null)
				{
					using(form)
					{
						RegionValidator rv = new RegionValidator();
						try
						{
							// The flag keeps OnLostFocus from opening a second popup while this
							// modal dialog has focus. The finally block clears it even if
							// ShowDialog throws.
							_popupActive = true;
							Point  pos = rv.GetValidPoint(_editor,form);
							form.SetDesktopLocation(pos.X,pos.Y);

							// ensure updated value
							form.ShowDialog(_editor);

							if(form.Selection!=oldSelection || _newSelectionSet)
							{	
								_newSelection    = form.Selection;
								_newSelectionSet = true;
							}
						}
						finally
						{
							_popupActive = false;
						}
					}
				}

				// Raising the edit-changed path marks the value uncommitted, and the forced
				// selection is committed at once, so the editor shows it.
				if(_newSelectionSet)
				{
					OnEditValueChanged(this,EventArgs.Empty);
					CommitChange();
				}
			}
		}
		#endregion

		#region private properties
		private IMetaClass TargetClass
		{
			get { return MetaField.Reference.TargetClass; }
		}
		#endregion

		#region private implementation

		private void OnButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			if(CanHandleMessages)
			{
				switch(e.Button.Kind)
				{
					case ButtonPredefines.Combo:
					case ButtonPredefines.Ellipsis:
						OpenPopup(false);
						break;

					case ButtonPredefines.Delete:
						Editor.Text = "";
						break;
				}	// switch
			}	// if
		}

		protected override void OnLostFocus(object sender, EventArgs e)
		{
			// is there a lookup case
			if(CanHandleMessages && IsUncommitted && _popupActive!=true)
			{
				string edit = _editor.Text;
				// Leaving a field with uncommitted text tries to resolve it; a single candidate is
				// taken without showing the popup.
				if(edit.Length>0)
					OpenPopup(true);
			}

			base.OnLostFocus(sender,e);
		}

		/// <summary>
		/// Processes key up for drop down.
		/// </summary>
		protected override void OnKeyUp(object sender, KeyEventArgs e)
		{
			// pass base events to parent
			base.OnKeyUp (sender,e);
			
			if(CanHandleMessages)
			{
				// check for F4 keystroke to activate popup
				if(e.KeyCode ==Keys.F4)
				{
					// only for default type
					if(ReadOnly==false)
						OpenPopup(false);
					// F4 is marked handled even on a read-only editor, where no popup opens.
					e.Handled = true;
				}
			}
		}
		#endregion

		#region private member variables

		Color		_restoreColor     = Color.Empty;

		bool		_allowCreate      = true;
		bool		_allowDelete      = false;
		bool		_allowEdit        = false;

		DragDropHelper _dragDropHelper = null;

		bool		_allowDrag		  = false;
		bool		_allowDrop		  = false;

		string		_visbilityContext = "Default";
		ArrayList	_valueDictionary  = null;

		bool    	_newSelectionSet  = false;
		object  	_newSelection     = null;
		
		bool	    _popupActive      = false;

		ButtonEdit	_editor           = null;

		Type		_formType		  = null;
		#endregion
	}
}
