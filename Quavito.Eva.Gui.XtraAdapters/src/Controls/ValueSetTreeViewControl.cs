using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters.Controls
{    
    /// <summary>
    /// Represents the control that displays the valueset of the <see cref="ValueSetAdapter"/>.
    /// </summary>
    [ToolboxItem(false)]
    public class ValueSetTreeViewControl : UserControl, IValueSetControl
    {
        private TreeView _treeView;
        private System.ComponentModel.IContainer components; 
           
        private IValueSetContext _context;

        private char _hierarchySeparator;
        private ImageList _imageList;
        private string _hierarchyField;

        private bool _validSelection = false;
        private object _curSelection = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueSetTreeViewControl"/> class.
        /// </summary>
        /// <param name="hierarchyField">The hierarchy field.</param>
        /// <param name="hierarchySeparator">The hierarchy separator.</param>
        public ValueSetTreeViewControl(string hierarchyField, char hierarchySeparator)
        {
            // An empty name counts as missing and is rejected with the same exception as null.
            if(hierarchyField == null || hierarchyField.Length == 0)
            {
                throw new ArgumentNullException("hierarchyField");
            }

            _hierarchySeparator = hierarchySeparator;
            _hierarchyField = hierarchyField;

            InitializeComponent();

            // The tree's path separator matches the hierarchy separator, so a node's full path
            // uses the same form as the stored label.
            _treeView.PathSeparator = new string(hierarchySeparator, 1);
            _treeView.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
            _treeView.DoubleClick += new EventHandler(OnDoubleClick);
            _treeView.KeyUp += new KeyEventHandler(OnKeyUp);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the tree control objects. Do not call this method directly!
        /// The Visual Studio Form or User Control designer maintains this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this._treeView = new TreeView();
            this._imageList = new ImageList(this.components);

            this.SuspendLayout();

            // treeView
            this._treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeView.HideSelection = false;
            this._treeView.ImageIndex = -1;
            this._treeView.Indent = 18;
            this._treeView.Location = new System.Drawing.Point(0, 0);
            this._treeView.Name = "_treeView";
            this._treeView.SelectedImageIndex = -1;
            this._treeView.ShowLines = false;
            this._treeView.Size = new System.Drawing.Size(252, 196);
            this._treeView.Sorted = true;
            this._treeView.TabIndex = 0;
            
            //
            // imageList
            //
            this._imageList.ColorDepth = ColorDepth.Depth24Bit;
            this._imageList.ImageSize = new System.Drawing.Size(16, 16);
            this._imageList.TransparentColor = Color.Transparent;

            this.AutoScroll = true;
            this.Controls.Add(this._treeView);
            this.Name = "ValueSetTreeViewControl";
            this.Size = new System.Drawing.Size(252, 196);
            this.Load += new EventHandler(OnSizeChanged);
            this.SizeChanged += new EventHandler(OnSizeChanged);
            
            this.ResumeLayout(false);
        }
        

        #region IValueSetControl Members

        Control IValueSetControl.Control
        {
            get { return this; }
        }

        object IValueSetControl.Selection
        {
            get { return _curSelection; }
        }

        bool IValueSetControl.IsValid
        {
            get { return _validSelection; }
        }

        void IValueSetControl.Initialize(IValueSetContext context)
        {
            if (context == null) throw new ArgumentNullException("context");

            _context = context;            

            // Icons are set up before the nodes so CreateNode and InsertNode can check the image
            // count when choosing image indexes.
            SetupIconsInImageList();
            SetupValuesInTreeView();
        }        

        void IValueSetControl.Cleanup() {
            // Clean up the tree view
            if (_treeView != null) {
                // Detaching the image list before clearing it keeps the tree from drawing with
                // images that are about to be removed.
                _treeView.ImageList = null;                
                _treeView.Nodes.Clear();
            }

            // Clean up the image list
            if (_imageList != null) {
                _imageList.Images.Clear();
            }

            // After cleanup the context is null; Initialize must be called again before the tree
            // can be filled.
            _context = null;
        }

        #endregion

        /// <summary>
        /// Sets up the icons that will be in the image list
        /// </summary>
        private void SetupIconsInImageList() 
        {
            IMetaField metaField = _context.MetaField;
            IMetaClass metaClass = metaField.Relationship.TargetClass;

            System.Drawing.Icon icon = metaClass.Resources.SingleIcon;

            // Falls back to the application icon when the target class has none; with neither, the
            // tree shows no images.
            if (icon == null) 
                icon = _context.Application.Icon;

            if (icon != null)
            {
                // Index 0 holds the grayscale icon for intermediate path nodes and index 1 the
                // coloured icon for nodes that carry an instance, so the order of the two adds
                // matters.
                icon = new Icon(icon, 16, 16);
                Bitmap bitmap = Quavito.Gui.BitmapConverter.Grayscale(icon.ToBitmap());

                Icon grayIcon = Icon.FromHandle(bitmap.GetHicon());

                _imageList.Images.Add(grayIcon);
                _imageList.Images.Add(icon);
                _treeView.ImageList = _imageList;
            }
        }

        private void SetupValuesInTreeView() {
            IMetaField metaField = _context.MetaField;
            IMetaClass metaClass = metaField.Relationship.TargetClass;

            IMetaField hField = metaClass.MetaFields[_hierarchyField];

            ValidateHierarchyField(hField);

            foreach (object instance in _context.ValueSet) 
            {
                if (instance != null)
                {
                    // The hierarchy value is cast to string; a record with a null value has no
                    // path and is not shown.
                    string label = (string)hField.GetValue(instance);
                    if (label == null)
                        continue;

                    // A label such as "A/B/C" with '/' as separator gives three levels; an empty
                    // segment, as in "A//C", becomes a node with empty text.
                    string[] levelValues = label.Split(_hierarchySeparator);

                    InsertNode(levelValues, instance);
                }
            }

            // After filling, the tree selects the node whose path matches the current value, if
            // that path exists.
            object value = _context.CurrentSelection;

            if (value != null) 
            {
                string label = (string)hField.GetValue(value);                
                if (label == null)
                    return;

                string[] levelValues = label.Split(_hierarchySeparator);

                // FindNode may return a partial-path match when a deeper level is missing, in
                // which case an intermediate node without a Tag gets selected.
                TreeNode node = FindNode(levelValues);

                if (node != null) 
                    _treeView.SelectedNode = node;
            }
        }

        /// <summary>
        /// Validates the hierarchy field to ensure its a no null string data type field.
        /// </summary>
        /// <param name="hierarchyField">The hierarchy field.</param>
        private void ValidateHierarchyField(IMetaField hierarchyField)
        {
            if (hierarchyField == null) {
                throw new ArgumentException("Specified hierarchy field '" + _hierarchyField + "' was not found.", "hierarchyField");
            }

            // Only string fields are accepted, because labels are split as text.
            if (hierarchyField.Type != typeof(string)) {
                throw new ArgumentException("Specified hierarchy field '" + _hierarchyField + "' is not of type string.", "hierarchyField");
            }           
        }

        /// <summary>
        /// Inserts the node into the TreeView
        /// </summary>
        /// <param name="levelValues">An array of string representing the label</param>
        protected void InsertNode(string[] levelValues, object instance)
        {
            if (levelValues == null) throw new ArgumentNullException("levelValues");
            if (instance  == null) throw new ArgumentNullException("instance");

            TreeNode baseNode = null;
            TreeNode node = null;

            // Each level reuses an existing child with the same text or creates one, so records
            // sharing a prefix share parent nodes.
            for (int i = 0; i < levelValues.Length; i++) 
            {                                
                string name = levelValues[i];

                node = FindNode(baseNode, name);
                if (node == null) 
                {
                    node = CreateNode(baseNode, name);
                }

                baseNode = node;
            }

            if (node != null) 
            {
                // Only the last level gets the instance; when two records have the same label the
                // later one replaces the earlier in Tag.
                node.Tag = instance;

                // A leaf is given the coloured image at index 1; nodes created on the way keep the
                // grey image at index 0 from CreateNode.
                if (_imageList.Images.Count > 0) {
                    node.SelectedImageIndex = 1;
                    node.ImageIndex = 1;
                }
            }
        }

        /// <summary>
        /// Finds the node with the specified name for the specified base node
        /// </summary>
        /// <param name="baseNode"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        protected TreeNode FindNode(TreeNode baseNode, string name)
        {
            var nodes = (baseNode != null) ? baseNode.Nodes : _treeView.Nodes;

            TreeNode node = null;

            foreach (TreeNode child in nodes) 
            {
                // Text is compared case-sensitively and the first matching child is taken.
                if (child.Text == name) 
                {
                    node = child;
                    break;
                }
            }

            return node;
        }

        /// <summary>
        /// Finds a node that matches the specified label.
        /// </summary>
        /// <param name="levelValues"></param>
        /// <returns></returns>
        protected TreeNode FindNode(string[] levelValues) 
        {
            if (levelValues == null) throw new ArgumentNullException("levelValues");

            TreeNode baseNode = null;
            TreeNode node = null;

            // Stops at the first level with no match and returns null there; with an empty array
            // it returns null as well.
            for (int i = 0; i < levelValues.Length; i++) {
                string name = levelValues[i];

                node = FindNode(baseNode, name);

                if (node == null) 
                    break;                    
                
                baseNode = node;
            }

            return node;
        }
        
        /// <summary>
        /// Creates a node at the specified parent node. If a parent 
        /// node is unspecified then the node is placed at the
        /// root level of the tree.
        /// </summary>
        /// <param name="baseNode">The node to insert the new node at (optional).</param>
        /// <param name="name">The object to use for the node's name (i.e. tree filename).</param>
        /// <returns>An instance of <see cref="TreeNode"/> that is the newly created node.</returns>
        protected TreeNode CreateNode(TreeNode baseNode, string name)
        {
            var nodes = (baseNode != null) ? baseNode.Nodes : _treeView.Nodes;            

            // With no images loaded the node is created without image indexes.
            TreeNode node = (_imageList.Images.Count > 0) ? new TreeNode(name, 0, 0) : new TreeNode(name);             
            nodes.Add(node);

            return node;
        }

        /// <summary>
        /// Cancels the popup by notifying the editor that owns the popup form
        /// hosting this control.
        /// </summary>
        protected void CancelPopup() 
        {
            // The top-level control is cast directly, so hosting this control anywhere but a popup
            // form throws here instead of yielding null.
            var popupForm = (DevExpress.XtraEditors.Popup.PopupBaseForm) this.TopLevelControl;
            if (popupForm != null) {
                popupForm.OwnerEdit.CancelPopup();
            }
        }

        /// <summary>
        /// Closes the popup by notifying the editor that owns the popup form
        /// hosting this control.
        /// </summary>
        protected void ClosePopup() 
        {
            var popupForm = (DevExpress.XtraEditors.Popup.PopupBaseForm) this.TopLevelControl;
            if (popupForm != null) {
                popupForm.OwnerEdit.ClosePopup();
            }
        }
                
        private void OnSizeChanged(object sender, EventArgs e) {
            // Setting the width to zero on load and on every resize relies on the tree being
            // docked to fill; layout then gives it the full width again.
            _treeView.Width = 0;
        }

        /// <summary>
        /// Handles the AfterSelect event of the TreeViewControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        private void OnAfterSelect(object sender, TreeViewEventArgs e) 
        {            
            // A selection counts as valid only when the node carries an instance; intermediate
            // path nodes have no Tag and are not valid selections.
            _validSelection = false;

            if (e.Node != null)
            {
                _curSelection = e.Node.Tag;
            }
            else
            {
                _curSelection = null;
            }

            if(_curSelection != null)
            {
                _validSelection = true;
            }
        }

        /// <summary>
        /// Handles the DoubleClick event of the TreeViewControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            // Important!: This event closes the popup with the current valid selection (if any)
            if(_validSelection)
            {
                // Double-clicking a node without an instance leaves the popup open.
                ClosePopup();
            }
        }
        
        private void OnKeyUp(object sender, KeyEventArgs e)
        {            
            // Important!: This event closes the popup with the current valid selection (if any)
            if(e.KeyCode == Keys.Enter && e.Modifiers == Keys.Control && _validSelection)
            {
                ClosePopup();
            }
        }
    }
}
