using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraVerticalGrid;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Collections;
using Quavito.Gui;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.DragDrop;
using Quavito.Eva.Gui.XtraAdapters.Controls;


namespace Quavito.Eva.Gui.XtraAdapters
{
    /// <summary>
    /// Abstract base class for value substitution adapters which uses a
    /// popup editor to perform the underlying lookups.
    /// </summary>
    /// <remarks>
    /// Concrete subclasses define the type of popup behaviour implementing
    /// <see>CreateValueSetControl</see>.
    /// </remarks>
    [ToolboxItem(false)]
    public abstract class PopupContainerEditAdapter :
        XtraValueSelectionAdapter, IValueSetContext, IDragDropAdapter
    {
        /// <summary>
        /// The value set control adapter which does the handling
        /// of the popup.
        /// </summary>
        private IValueSetControl _valueSetControl;

        /// <summary>
        /// instance of message used for no match found.
        /// </summary>
        private IMessage _notFoundMessage;

        /// <summary>
        /// Caches the current value set used for value selection.
        /// </summary>
        private IReadSet _valueSet;

        /// <summary>
        /// Caches the current user enter string during automatic lookup.
        /// </summary>
        private string _prevArgument;

        /// <summary>
        /// Holds lookup timer.
        /// </summary>
        private Timer _lookupTimer;

        /// <summary>
        /// Creates the value set control which is shown in the popup.
        /// </summary>
        protected abstract IValueSetControl CreateValueSetControl();

        #region Constructors / Destructors

        /// <summary>
        /// Commit type is fixed here because its setter throws once the adapter is activated; it
        /// must be chosen before activation.
        /// </summary>
        protected PopupContainerEditAdapter() : base()
        {
            CommitType = CommitType.OnTargetChange;            
        }

        #endregion Constructors / Destructors

        #region Ovverrides


        /// <summary>
        /// Buttons may have been disabled while bound; they are re-enabled so the editor is left
        /// usable after unbinding.
        /// </summary>
        protected override void OnUnbindComponent()
        {
            // enable all buttons of edit control
            foreach (EditorButton e in _editor.Properties.Buttons)
            {
                e.Enabled = true;
            }
            base.OnUnbindComponent();
        }

        /// <summary>
        /// Responds when the adapter should be activated.
        /// </summary>
        protected override void OnActivate()
        {
            // The base activation runs first so that MetaField, DataInstance and the bound editor
            // are available to the steps below.
            base.OnActivate();

            // cache not found message
            _notFoundMessage = new Message(
                (MetaField.IsMandatory) ?
                MessageType.Error :
                MessageType.Information,
                Application.ResolveSystemResourceString(@"@NoMatchFound"));

            // create and register dragdrop eventhandling
            _dragDropHelper = new DragDropHelper(this);
            _dragDropHelper.RegisterEvents();

            // register all required event handlers.
            _editor.ButtonPressed += OnButtonPressed;
            // Each handler added here has a matching removal in OnDeactivate; adding one without
            // the other leaks a subscription or handles events twice.
            _editor.QueryCloseUp += OnQueryCloseUp;
            _editor.QueryPopUp += OnQueryPopUp;
            _editor.CloseUp += OnCloseUp;
            _editor.KeyDown += OnKeyDown;

            // instanciate value set control by derived adapters class.
            _valueSetControl = CreateValueSetControl();

            // create popupcontrol from class instanceby derivates.
            ContainerControl container = new ContainerControl(_valueSetControl.Control);

            // add created popupcontrol to PopupContainerEdit.
            _editor.Properties.PopupControl = container;
        }

        /// <summary>
        /// Teardown runs in reverse of activation: the popup control is detached before the value
        /// set control it wraps is disposed, and the base deactivation runs last.
        /// </summary>
        protected override void OnDeactivate()
        {
            // remove the created popup control.
            _editor.Properties.PopupControl = null;

            // cleanup value set control.
            _valueSetControl.Dispose();
            // Nulling the field lets OnCloseUp and OnQueryCloseUp, which check for null, skip
            // their work after deactivation.
            _valueSetControl = null;

            // unregister event handlers.
            _editor.QueryCloseUp -= OnQueryCloseUp;
            _editor.QueryPopUp -= OnQueryPopUp;
            _editor.CloseUp -= OnCloseUp;
            _editor.KeyDown -= OnKeyDown;
            _editor.ButtonPressed -= OnButtonPressed;

            // unregister drag drop
            _dragDropHelper.UnregisterEvents();
            // Cleared so that DragDropHelper returns null while the adapter is inactive.
            _dragDropHelper = null;

            base.OnDeactivate();
        }

        /// <summary>
        /// Refreshes the GUI depicting the field.
        /// </summary>
        protected override void OnRefresh()
        {
            // A null data instance leaves the text empty and the key null, which still raises the
            // selection events if a value was selected before.
            object value = DataInstance;
            object valueInstance = null;
            string text = "";

            if (value != null)
            {
                // query display value
                text = Formatter.Format(FormatType.Display, value);

                // query key value
                valueInstance = MetaField.GetValue(value);
            }

            // notify if selection changed
            if (CurrentSelection != valueInstance)
            {
                // The changing event is raised before the text is replaced and the changed event
                // after it, so listeners see the old text first and then the new one.
                RaiseSelectionChanging(TargetClass, CurrentSelection,
                    TargetClass, valueInstance);
            }

            // refresh gui
            Editor.Text = text;

            // notify if selection changed
            if (CurrentSelection != valueInstance)
            {
                // The comparison is by reference, so a different instance with equal content still
                // counts as a change.
                RaiseSelectionChanged(TargetClass, valueInstance);
            }
        }

        /// <summary>
        /// a new value got selected by implementing popup control.
        /// Assign new value to this component.
        /// </summary>
        protected override bool OnCommit()
        {
            // The result is true when a pending selection was consumed and applied; an empty
            // selection from cleared text clears the field.
            bool result = false;
            bool selectionSet = false;
            object newValue = null;

            // check if selected value is validly set.
            if (_newSelectionSet)
            {
                // The pending selection is consumed exactly once; a second commit without a new
                // selection does nothing.
                newValue = _newSelection;
                selectionSet = true;
                _newSelectionSet = false;
                _newSelection = null;
            }

            // if change is invoked.
            if (newValue != null)
            {
                // get current value.
                object oldValue = CurrentSelection;

                // cache new value instance
                object newValueInstance = newValue;

                // The comparison is by reference, so the field is written and the events raised
                // only when the instance actually differs.
                if (oldValue != newValueInstance)
                {
                    // notify that value is about to be changed.
                    RaiseSelectionChanging(TargetClass,
                        oldValue, TargetClass, newValueInstance);

                    // set new value
                    MetaField.SetValue(DataInstance, newValue);

                    // notify current value has changed.
                    RaiseSelectionChanged(TargetClass, newValueInstance);
                }

                // format display text by current provided object.
                string text = Formatter.Format(FormatType.Edit, newValue);

                // cache current text
              string oldText = this.Editor.Text;

                // assign new value to editor
                Editor.Text = text;

                // if changes are prefix additions (automatic lookup)
              if (text != null && oldText != null && (text.Length > oldText.Length))
              {
                // get old text length
                int startPos = oldText.Length;
                // get length of eddition
                int endPos = text.Length - startPos;

                // set text selection from first change position to end
                _editor.Select(startPos, endPos);
              }

                // mark that change was done.
                result = true;
            }
            else if (selectionSet)
            {
                object oldValue = CurrentSelection;

                if (oldValue != null)
                {
                    RaiseSelectionChanging(TargetClass,
                        oldValue, TargetClass, null);

                    MetaField.SetValue(DataInstance, null);

                    RaiseSelectionChanged(TargetClass, null);
                }

                result = true;
            }

            // if changes were made, cancel automatic lookup timer if running.
            if (result && (_lookupTimer != null))
            {
                // A successful commit cancels any pending automatic lookup so that a stale tick
                // cannot overwrite the value just set.
                _lookupTimer.Enabled = false;
                _lookupTimer.Stop();
            }

            return result;
        }

        #endregion Overrides

        #region IValueSetContext members

        /// <summary>
        /// The IValueSetContext members forward to the public properties, so the popup control sees
        /// the same permission checks.
        /// </summary>
        bool IValueSetContext.AllowCreate
        {
            get
            {
                return AllowCreate;
            }
        }

        bool IValueSetContext.AllowDelete
        {
            get
            {
                return AllowDelete;
            }
        }

        bool IValueSetContext.AllowEdit
        {
            get
            {
                return AllowEdit;
            }
        }

        /// <summary>
        /// The value set is queried with no criterion on first use and cached; OnEditValueChanged
        /// clears the cache after each edit so the next read reloads it.
        /// </summary>
        Quavito.Collections.IReadSet IValueSetContext.ValueSet
        {
            get
            {
                if (_valueSet == null)
                {
                    // requery value set.
                    _valueSet = GetValues(null);
                }

                return _valueSet;
            }
        }

        void IValueSetContext.Close()
        {
            // Closing the popup this way goes through OnQueryCloseUp, which may cancel the close
            // if the selection is not valid.
            _editor.ClosePopup();
        }

        #endregion IValueSetProvider members

        #region Public properties

        /// <summary>
        /// Gets or sets whether user can create new element in bound value set.
        /// Only valid if IMetaField is a IMetaRelationship.
        /// </summary>
        [Category(@"Behavior"),
        Description(@"Defines whether the bound value set can be extended."),
        Browsable(true),
        DefaultValue(true),
        DesignerSerializationVisibility(
        DesignerSerializationVisibility.Visible)]
        public bool AllowCreate
        {
            // While the adapter is active and assigned, the stored flag is further limited by the
            // relationship's own CanCreate check on the current instance.
            get
            {
                bool result = _allowCreate;

                // if field is assigned
                if (IsActivated && IsAssigned)
                {
                    // setup atomic operation.
                    using (Application.ReadTransaction())
                    {
                        // if target object is a relationship
                        result &=
                            MetaField.Relationship.CanCreate(DataInstance);
                    }
                }

                return result;
            }
            set
            {
                _allowCreate = value;
            }
        }

        /// <summary>
        /// Gets or sets whether user can delete element in bound value set.
        /// Only valid if IMetaField is a IMetaRelationship.
        /// </summary>
        [Category(@"Behavior"),
        Description(@"Defines whether elements of the bound value set can be deleted."),
        Browsable(true),
        DefaultValue(false),
        DesignerSerializationVisibility(
        DesignerSerializationVisibility.Visible)]
        public bool AllowDelete
        {
            get
            {
                return _allowDelete;
            }
            set
            {
                _allowDelete = value;
            }
        }

        /// <summary>
        /// Gets or sets whether user can edit element in bound value set.
        /// Only valid if IMetaField is a IMetaRelationship.
        /// </summary>
        [Category(@"Behavior"),
        Description(@"Defines whether elements of the bound value set can be edited."),
        Browsable(true),
        DefaultValue(false),
        DesignerSerializationVisibility(
        DesignerSerializationVisibility.Visible)]
        public bool AllowEdit
        {
            get
            {
                return _allowEdit;
            }
            set
            {
                _allowEdit = value;
            }
        }

        /// <summary>
        /// Gets the DragDropHelper of this adapter.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(
        DesignerSerializationVisibility.Hidden)]
        public DragDropHelper DragDropHelper
        {
            get
            {
                return _dragDropHelper;
            }
        }

        /// <summary>
        /// AllowDrag and AllowDrop are only read when the drag-drop helper is registered, so they
        /// may change only while the adapter is deactivated.
        /// </summary>
        [Browsable(true),
        Category(@"Behaviour"),
        DefaultValue(false),
        Description(@"Enables This Adapter to be a Drag&Drop Source.")]
        public virtual bool AllowDrag
        {
            get
            {
                return _allowDrag;
            }
            set
            {
                if (IsActivated)
                {
                    throw new InvalidOperationException(
                        @"Adapter must be deactivated first.");
                }

                _allowDrag = value;
            }
        }

        [Browsable(true),
        Category(@"Behaviour"),
        DefaultValue(false),
        Description(@"Enables This Adapter to be a Drag&Drop Target.")]
        public virtual bool AllowDrop
        {
            get
            {
                return _allowDrop;
            }
            set
            {
                if (IsActivated)
                {
                    throw new InvalidOperationException(
                        @"Adapter must be deactivated first.");
                }

                _allowDrop = value;
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(
        DesignerSerializationVisibility.Hidden)]
        public Quavito.Collections.IReadSet DragDropValues
        {
            // An inactive adapter returns an empty set, never null.
            get
            {
                Quavito.Collections.Set result = new Quavito.Collections.Set();

                if (IsActivated)
                {
                    using (Application.ReadTransaction())
                    {
                        result.Insert(MetaField.GetValue(DataInstance));
                    }
                }

                return result;
            }
        }

        #endregion public Properties

        #region public methodes

        /// <summary>
        /// As a drag source the bound field is always returned; as a target, null is returned if
        /// any source type cannot be assigned to the field type, or to the relationship target type
        /// for relationships.
        /// </summary>
        public virtual IMetaField GetMetaField(int posX, int posY,
            bool asTarget, Type[] sourceTypes)
        {
            // if bound adapter should be used a drag source the MetaField
            // opbject itself can be provided.
            IMetaField result = MetaField;

            // if bound MetaField should be used as target
            if (asTarget)
            {
                // With an empty sourceTypes array the field is accepted as a target.
                Type fieldType;

                // check wether bound field is a relationship..
                if (MetaField.IsRelationship)
                    // if so, use target type.
                    fieldType = MetaField.Relationship.TargetType;
                else
                    // if not, us bound field itself.
                    fieldType = MetaField.Type;

                // now check wether all drag source types can be
                // assigned to fields type.
                foreach (Type type in sourceTypes)
                {
                    // if type can not be assigned.
                    if (!fieldType.IsAssignableFrom(type))
                    {
                        // reset target
                        result = null;
                    }
                }
            }

            return result;
        }

        public virtual object GetDataInstance(int posX, int posY,
            bool asTarget)
        {
            // return bound dataInstance, which should be used
            // in exchange operation.
            return DataInstance;
        }

        /// <summary>
        /// Fires event that the provided dateInstance changed successfully.
        /// </summary>
        void IDragDropAdapter.RaiseDataChanged()
        {
            base.RaiseDataChanged();
        }

        /// <summary>
        /// Raises DataChanging event, to signal that datainstance is about
        /// to changed.
        /// </summary>
        void IDragDropAdapter.RaiseDataChanging()
        {
            base.RaiseDataChanging();
        }

        #endregion public methodes

        #region XtraComponent Overrides

        /// <summary>
        /// Returns or sets the CommitType used by this component.
        /// </summary>
        /// <seealso cref="Quavito.Gui.Adapters.CommitType"/>
        [Category(@"Behavior"),
        DefaultValue(CommitType.OnTargetChange),
        Description(@"Determines when data is committed to assinged field."),
        Browsable(true)]
        public new CommitType CommitType
        {
            get
            {
                return base.CommitType;
            }
            set
            {
                if (IsActivated)
                {
                    throw new InvalidOperationException(
                        @"Adapter must be deactivated first.");
                }

                base.CommitType = value;
            }
        }

        /// <summary>
        /// Defines the visibility context to use.
        /// </summary>
        [Browsable(true),
        DefaultValue(@"Default"),
        Description(@"Determines the visibility context of " +
            @"this adapter. Only elements of the specified context " +
            @"will be shown.")]
        public string Visibility
        {
            get
            {
                return _visbilityContext;
            }
            set
            {
                if (IsActivated)
                {
                    throw new InvalidOperationException(
                        @"Adapter must be deactivated first.");
                }

                _visbilityContext = value;
            }
        }

        #endregion XtraComponent Overrides

        #region Additional Properties

        [Category(@"Behavior"),
        DefaultValue(true),
        Description(@"Determines whether automatic lookup is enabled."),
        Browsable(true)]
        public bool AutoLookupEnabled
        {
            get
            {
                return _autoLookupEnabled;
            }
            set
            {
                if (IsActivated)
                {
                    throw new InvalidOperationException(
                        @"Can not set AutoLookupEnabled. Adapter " +
                        @"must be deactivated first.");
                }

                _autoLookupEnabled = value;
            }
        }

        [Category(@"Behavior"),
        DefaultValue(750),
        Description(@"Determines delay in ms " +
            @"from last input before automatic lookup is executed."),
        Browsable(true)]
        public int AutoLookupDelay
        {
            get
            {
                return _autoLookupDelay;
            }
            set
            {
                if (IsActivated)
                {
                    throw new InvalidOperationException(
                        @"Can not set AutoLookupDelay. Adapter " +
                        @"must be deactivated first.");
                }
                // Zero is accepted and gives a lookup that fires on the next timer tick.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(@"value", value,
                    @"AutoLookupDelay must be greater than 0.");
                }

                _autoLookupDelay = value;
            }
        }

        [Category(@"Data"),
        DefaultValue(50),
        Description(@"Determines the maximum number of elements to fetch. " +
            @"Set 0 for unlimited elements."),
        Browsable(true)]
        public int MaxFetch
        {
            get
            {
                return _maxFetch;
            }
            set
            {
                // Zero means the fetch is not limited; negative values are rejected.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(@"MaxFetch", value,
                        @"Value must be greater 0 to limit fetched elements " +
                        @"or 0 to remove a previously defined limit.");
                }

                _maxFetch = value;
            }
        }

        #endregion

        #region Private methodes

        /// <summary>
        /// Manages the rendering of the control determining its enabled
        /// state and visibility.
        /// </summary>
        /// <remarks>When automatic lookup is enabled filtering is
        /// specified when editing in the control -- otherwise filter
        /// is ignored.</remarks>
        protected override void OnEditValueChanged(object sender, EventArgs e)
        {
            // only if allowed to handle messages.
            if (this.CanHandleMessages && IsAssigned)
            {
                // Edits made by the adapter itself during refresh or commit are ignored, so that
                // setting Editor.Text does not start a new lookup.
                if (!IsRefreshing && !IsCommitting)
                {
                    // clear current not found message from messages collection.
                    if (Messages.Contains(_notFoundMessage))
                        Messages.Remove(_notFoundMessage);

                    // get the entered text from editor
                    string enteredText = Editor.Text.Trim();

                    // if automatic lookup is enabled and text entered,
                    // start or reinit automatic lookup.
                    if (this.AutoLookupEnabled && enteredText.Length > 0)
                    {
                        // stop/restart automatic lookup.
                        InitiateAutoLookup();
                    }
                    else
                    {
                        //clear value if text is empty
                        if (enteredText.Length == 0)
                        {
                            // Clearing the text queues a null selection; OnCommit then clears
                            // the field.
                            _newSelectionSet = true;
                            _newSelection = null;
                        }

                        // no automatic lookup or lookup done.
                        base.OnEditValueChanged(sender, e);
                    }
                }

                // clear cached valueSet, for reevaluation
                _valueSet = null;
            }
        }

        /// <summary>
        /// Starts the automatic lookup timer.
        /// </summary>
        private void InitiateAutoLookup()
        {
            // notify that datainstance is about to changed.
            RaiseDataChanging();

            // This delayed event logic is implemented to prevent adapter
            // from executing the lookup on each typed character. A
            // lookup would be quite slow or could even block. Therefore
            // automatic lookup is started when user stops typing for
            // a specific amount of time.
            if (Editor != null)
            {
                // get entered text from editor
                string text = Editor.Text.Trim();

                // lookup should be initiated only when text is specified
                // and text differs.
                bool initLookup = (text != _prevArgument) && (text.Length > 0);

                // cache argument.
                _prevArgument = text;

                // if automatic lookup should be initiated
                if (initLookup)
                {
                    // create lookup timer if not already done.
                    if (_lookupTimer == null)
                    {
                        // The timer is created once and its interval is read here; this is why
                        // AutoLookupDelay cannot change while the adapter is active.
                        _lookupTimer = new Timer();
                        _lookupTimer.Tick += OnLookupTimerTick;
                        _lookupTimer.Interval = Math.Max(1, AutoLookupDelay);
                    }

                    // stop and restart automatic lookup.
                    _lookupTimer.Enabled = true;
                    // Stopping and then starting restarts the countdown, so the lookup fires only
                    // after the user has stopped typing for the full delay.
                    _lookupTimer.Stop();
                    _lookupTimer.Start();
                }
            }

            // notify that datainstance was changed.
            RaiseDataChanged();
        }

        #endregion Private implementations.

        #region Protected members

        protected override DevExpress.XtraEditors.BaseEdit Editor
        {
            get
            {
                return _editor;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(@"value");
                }

                // Only PopupContainerEdit and controls derived from it are accepted, because popup
                // handling depends on that type.
                if (!(value is PopupContainerEdit))
                {
                    throw new ArgumentException(@"Adapter can only be " +
                        @"bound to " + typeof(PopupContainerEdit).Name +
                        @" and derived controls.");
                }

                _editor = (PopupContainerEdit)value;
            }
        }
        /// <summary>
        /// Extracts the values to be used from class the
        /// underlying field returns.
        /// </summary>
        /// <param name="criterion">The criterion entered.</param>
        /// <returns></returns>
        protected IReadSet GetValues(string criterion)
        {
            // Load value set of underlying field.
            IReadSet values = MetaField.GetValueSet(DataInstance);

            // reevaluate dynamic value sets
            DynamicValueSet dynamicValueSet = values as DynamicValueSet;
            // A dynamic value set is evaluated again on every call so that the current instance
            // state is used.
            if (dynamicValueSet != null)
            {
                values = dynamicValueSet.GetValues();
            }

            // get query set of loaded values.
            IQuerySet querySet = values as IQuerySet;

            // setup lookup service.
            LookupService service = new LookupService(TargetClass, CaseSensitive);

            // if a lookup should be executed and user entered a valid criterion
            // which is not already terminated with a wildcard -> create one as
            // operator in sql queries is not equals.
            if (criterion != null && criterion.Length > 0 &&
                !criterion.EndsWith(@"*") && !criterion.EndsWith(@"?"))
            {
                // A trailing wildcard turns the entry into a prefix match: for example "Mil"
                // becomes "Mil*". Criteria that already end in * or ? are left as they are.
                criterion += @"*";
            }

            // perform lookup operation, using detected querySet or value set.
            if (querySet != null)
            {
                // A queryable set is narrowed by extending its query; any other set is filtered in
                // memory. Both are limited by MaxFetch.
                values = service.ExtendQuerySet(querySet, criterion, MaxFetch);
            }
            else
            {
                values = service.Filter(values, criterion, MaxFetch);
            }

            return values;
        }
        /// <summary>
        /// Ensures a value set is assigned to the provided control and
        /// shows the popup - if required.
        /// </summary>
        /// <param name="refreshValueSet">Specifies whether the value set
        /// should always be requeried.</param>
        protected void OpenPopup(bool refreshValueSet)
        {
            // continue if this is a relationship
            if (MetaField.IsRelationship && IsAssigned)
            {
                // setup atomic operation.
                using (Application.ReadTransaction())
                {
                    // check if valueSet must be newly evaluated.
                    if (refreshValueSet)
                    {
                        // lookup value set using currently entered criterion.
                        _valueSet = GetValues(Editor.Text);
                    }

                    // if exactly one are returned and creation typed in is
                    // not possible -> use this value and do not open popup.
                    if (_valueSet.Count == 1 && !AllowCreate)
                    {
                        // A single match is queued as the selection instead of opening the popup,
                        // but only when creating new records is not allowed.
                        _newSelection = _valueSet.Head;
                        _newSelectionSet = true;
                    }
                    else
                    {
                        // in all other cases -> open popup.
                        _editor.ShowPopup();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the instance of the IMetaClass bound by this Adapter
        /// </summary>
        protected IMetaClass TargetClass
        {
            get
            {
                // A IMetaRelationship exist for this component as
                // the EditAdapter is a ValueSelectionAdapter.
                IMetaRelationship relationship =
                    MetaField.Reference;
                // Obtain the target class.
                return relationship.TargetClass;
            }
        }
        /// <summary>
        /// Returns the instance of the IValueSetControls.
        /// </summary>
        protected IValueSetControl ValueSetControl
        {
            get
            {
                return _valueSetControl;
            }
        }

        #endregion Protected members

        /// <summary>
        /// Tries to transfer the Focus to the Adapter.
        /// Possible only if <see cref="BaseAdapter.CanHandleMessages"/>.
        /// </summary>
        public override void Focus()
        {
            // verify if adapter has been initialized
            if (CanHandleMessages)
            {
                // search child control, instead of control itself, set focus
                // as container takes this method call and moves further.
                for (int i = 0; i < Editor.Controls.Count; i++)
                {
                    // Select MaskBox depicting data
                    DevExpress.XtraEditors.Mask.MaskBox control =
                        Editor.Controls[i] as
                        DevExpress.XtraEditors.Mask.MaskBox;

                    // if a valid control was found.
                    if (control != null)
                    {
                        // give focus to base control real control (as base
                        // control does not really consume focus.
                        // if done that way one also recieves LostFocus events.
                        base.Focus(Control);

                        // move focus thru for(!) evaluation of focus order.
                        base.Focus(control);

                        // controls fount -> exit.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// When enforceUserAction is true, the popup opens for several matches. When showMessage is
        /// true, the not-found message appears for no match. A single match is always committed.
        /// </summary>
        private void HandleCriterionBasedLookup(
            bool enforceUserAction, bool showMessage)
        {
            // get currently entered criterion.
            string criterion = Editor.Text;

            // if event is requested and criterion entered, execute lookup.
            if (criterion.Length > 0)
            {
                // setup atomic operation.
                using (ITransaction transaction =
                    Application.WriteTransaction())
                {
                    // query value set using provided criterion.
                    _valueSet = GetValues(criterion);

                    //if oen found value automatically select.
                    if (_valueSet.Count == 1)
                    {
                        // The commit happens inside the write transaction, before the transaction
                        // itself is committed.
                        _newSelection = _valueSet.Head;
                        _newSelectionSet = true;

                        // commit selection now.
                        this.CommitChange();
                    }
                    // check if multiple matches found and popping up is allowed
                    // and should be executed.
                    else if (enforceUserAction && _valueSet.Count > 1)
                    {
                        // false reuses the value set just queried instead of querying it again.
                        OpenPopup(false);
                    }
                    else if (showMessage && _valueSet.Count == 0)
                    {
                        Messages.Add(_notFoundMessage);
                        // Selecting all of the text lets the user retype it at once after the
                        // not-found warning.
                        Editor.SelectAll();
                    }

                    // commit transaction.
                    transaction.Commit();
                }
            }
        }

        #region Event handling

        /// <summary>
        /// The Right-kind button clears the text, which then runs through OnEditValueChanged like a
        /// clear typed by the user.
        /// </summary>
        private void OnButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // only if Adapter can handle messages.
            if (this.CanHandleMessages)
            {
                // handle clear operations, leave open for other actions..
                if (e.Button.Kind == ButtonPredefines.Right)
                {
                    _editor.Text = "";
                }
            }
        }

        /// <summary>
        /// While the popup is open, a loss of focus is not treated as the end of input; pending
        /// typed text is resolved only when the popup is closed.
        /// </summary>
        protected override void OnLostFocus(object sender, EventArgs e)
        {
            // only if adapter can handle messages.
            if (this.CanHandleMessages)
            {
                // only handle if adapters data changed
                // and if popup is not open.
                if (this.IsUncommitted && !_editor.IsPopupOpen)
                {
                    // On leaving the field, a lookup runs with both the popup and the not-found
                    // message enabled.
                    HandleCriterionBasedLookup(true, true);
                }
                // if not handle event in base class.
                else
                {
                    base.OnLostFocus(sender, e);
                }
            }
        }
        /// <summary>
        /// Used to do a cleanup of the ValueSetControl.
        /// </summary>
        private void OnCloseUp(object sender, CloseUpEventArgs e)
        {
            // Cleanup runs when the popup closes for any reason, whether a selection was accepted
            // or the popup was dismissed.
            if (this.CanHandleMessages && _valueSetControl != null)
            {
                // do cleanup of editor
                _valueSetControl.Cleanup();
            }
        }

        /// <summary>
        /// Initializes the ValueSetControls and checks if popup
        /// may be opened.
        /// </summary>
        private void OnQueryPopUp(object sender, CancelEventArgs e)
        {
            // The popup is cancelled for read-only or hidden editors. The control is initialized
            // on every opening, so it reflects the current permissions and value set.
            if (this.CanHandleMessages)
            {
                // if not readonly and visible.
                if (
                        // Readonly?
                        !this.ReadOnly
                        // Visible on Gui?
                        && _editor.Visible
                    )
                {
                    if (_valueSetControl != null)
                    {
                        // setup atomic operation.
                        using (Application.ReadTransaction())
                        {
                            // Initialize the control.
                            _valueSetControl.Initialize(this);
                        }
                    }
                }
                else
                {
                    // prevent popup from opening
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Checks whether close should be prevented and if not
        /// a new selection can be made caused by
        /// this close up.
        /// </summary>
        private void OnQueryCloseUp(object sender, CancelEventArgs e)
        {
            // An invalid selection keeps the popup open instead of writing a value.
            if (this.CanHandleMessages && _valueSetControl != null)
            {
                // check if selection is valid.
                if (_valueSetControl.IsValid)
                {
                    // place new selection in field
                    // setup atomic operation.
                    using (Application.ReadTransaction())
                    {
                        // The selection is queued and then pushed through the base edit-value
                        // path, so the commit rules of the CommitType apply.
                        _newSelection = _valueSetControl.Selection;
                        _newSelectionSet = true;
                    }

                    // assign place new value in adapter
                    base.OnEditValueChanged(this, EventArgs.Empty);
                }
                else
                {
                    // prevent popup from closing
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Manages the handling of the DeleteKey for deleting a selection.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // only if allowed to handle messages
            if (this.CanHandleMessages)
            {
                // reset button if delete button was pressed.
                if (e.KeyCode == Keys.Delete)
                {
                    // In the Standard text style, Delete edits the text normally; in the other
                    // styles it clears the whole value.
                    if (_editor.Properties.TextEditStyle !=
                        TextEditStyles.Standard)
                    {
                        Editor.Text = "";
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Handle timeout over automatic lookup timer.
        /// </summary>
        private void OnLookupTimerTick(object sender, EventArgs e)
        {
            // The timer is stopped first so that the lookup runs only once per pause. It runs with
            // the popup enabled but without the not-found message.
            if (this.CanHandleMessages)
            {
                // manage timer
                _lookupTimer.Enabled = false;
                _lookupTimer.Stop();

                // handle criterion based lookup
                HandleCriterionBasedLookup(true, false);
            }
        }

        #endregion Event handling

        #region ContainerControl Class

        /// <summary>
        /// A popup container that fills itself with one embedded control.
        /// </summary>
        private class ContainerControl : PopupContainerControl
        {
            /// <summary>
            /// Initializes controls and adds them to containing controls
            /// collection.
            /// </summary>
            /// <param name="embeddedControl">The control to embed.</param>
            private void InitializeComponent(Control embeddedControl)
            {
                // suspend layout to avoid unnecessary evaluations
                this.SuspendLayout();

                // dock embedded Control.
                embeddedControl.Location = new System.Drawing.Point(17, 17);
                embeddedControl.Dock = DockStyle.Fill;
                embeddedControl.TabIndex = 0;

                // add embedded control to controls collection.
                this.Controls.Add(embeddedControl);

                // resume layout.
                this.ResumeLayout(false);
            }

            public ContainerControl(Control embeddedControl)
            {
                // Check arguments.
                if (embeddedControl == null)
                {
                    throw new ArgumentNullException("embeddedControl");
                }

                // Initialize now.
                InitializeComponent(embeddedControl);
            }
        }

        #endregion

        #region Private members

        private bool _allowCreate = true;
        private bool _allowDelete = false;
        private bool _allowEdit = false;
        private DragDropHelper _dragDropHelper = null;
        private bool _allowDrag = false;
        private bool _allowDrop = false;
        private string _visbilityContext = @"Default";
        private PopupContainerEdit _editor = null;
        private bool _newSelectionSet = false;
        private object _newSelection = null;
        private bool _autoLookupEnabled = true;
        private int _autoLookupDelay = 750;
        private int _maxFetch = 50;

        #endregion Private members
    }
}
