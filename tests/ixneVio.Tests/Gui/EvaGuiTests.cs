/*
 * Binds views of the persistent Customer and CustOrder classes to WinForms and DevExpress editors
 * over a SQLite database. The tests check that edits, validation messages, lookups, trees, context
 * menus and key commands reach that database. The constructor runs for each test: it creates the
 * tables, gets the DbApp application and stores customer Ann, aged 30, with orders o1 and o2 in
 * one write transaction. Sql reads results straight from the database, apart from the application.
 * Show places a CustomerControl on the shared form and sets Ann as its data inside a read
 * transaction. The tests read or bind instance data only inside such transactions, and Dispose
 * disposes the form.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.Commands;
using Quavito.Services.Commands;
using Quavito.Eva.Gui.XtraAdapters;
using Quavito.Goma.Attributes;
using Xunit;
using Application = Quavito.Eva.Core.Application;
using View = Quavito.Eva.Gui.View;

namespace ixneVio.Tests.Gui
{
	/// <summary>
	/// Maps Customer to the Customer table: Oid is the Guid key, and Name, Active and Age are
	/// columns matching the DDL below.
	/// </summary>
	[PersistentClass("Customer", typeof(Quavito.Goma.InstanceTable)), Table("Customer", typeof(Customer))]
	[ManagedClass(Application = typeof(Eva.DbApp)), Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
	public class Customer
	{
		[DataField] private IData _data;

		[Column("Oid", Oid = true, Mandatory = true), ManagedField(Mandatory = true), PersistentField("Oid")]
		private Guid Oid { get { return (Guid)_data["Oid"]; } set { _data["Oid"] = value; } }

		[Column("Name", Mandatory = true), ManagedField(Mandatory = true), PersistentField("Name")]
		public string Name { get { return (string)_data["Name"]; } set { _data["Name"] = value; } }

		[Column("Active"), ManagedField, PersistentField("Active")]
		public bool Active { get { return (bool)_data["Active"]; } set { _data["Active"] = value; } }

		[Column("Age"), ManagedField, PersistentField("Age"), ValueRange(LowerBound = 0, UpperBound = 150)]
		public int Age { get { return (int)_data["Age"]; } set { _data["Age"] = value; } }

		/// <summary>
		/// Container side of the CustOrderOrdersCustomerCustomer relation; PairField "Customer"
		/// ties it to CustOrder.Customer, which is why setting order.Customer in the constructor
		/// fills Orders with two orders.
		/// </summary>
		[Relation("CustOrderOrdersCustomerCustomer", typeof(CustOrder), Aggregation = true)]
		[Relationship(typeof(CustOrder), Container = true, Relation = true, PairField = "Customer")]
		[ManagedField, PersistentField("Orders"), VisibilityContext("Default.TreeNode", 1)]
		public IReadSet Orders { get { return (IReadSet)_data["Orders"]; } }

		/// <summary>
		/// Create method for Orders: the order is created as a part owned by this customer, then
		/// added to the relation.
		/// </summary>
		[ManagedMethod(MethodType.Create, Property = "Orders")]
		public CustOrder CreateOrder()
		{
			CustOrder order = (CustOrder)_data.Application.CreatePart(typeof(CustOrder), this);
			_data.Relations["Orders"].Add(order);
			return order;
		}

		/// <summary>
		/// Remove method for Orders: it deletes the order instance rather than only unlinking it.
		/// </summary>
		[ManagedMethod(MethodType.Remove, Property = "Orders")]
		public void RemoveOrder(CustOrder order)
		{
			_data.Application.DeleteInstance(order);
		}
	}

	[PersistentClass("CustOrder", typeof(Quavito.Goma.InstanceTable)), Table("CustOrder", typeof(CustOrder))]
	[ManagedClass(Application = typeof(Eva.DbApp)), Formatter(typeof(DefaultClassFormatter), "DescribingField=Text")]
	public class CustOrder
	{
		[DataField] private IData _data;

		[Column("Oid", Oid = true, Mandatory = true), ManagedField(Mandatory = true), PersistentField("Oid")]
		private Guid Oid { get { return (Guid)_data["Oid"]; } set { _data["Oid"] = value; } }

		[Column("Text"), ManagedField, PersistentField("Text"), VisibilityContext("Default", 1)]
		public string Text { get { return (string)_data["Text"]; } set { _data["Text"] = value; } }

		/// <summary>
		/// Part side of the same relation; the reference is mandatory, matching the NOT NULL
		/// Customer_oid column.
		/// </summary>
		[ManagedField(Mandatory = true), Relationship(typeof(Customer), Part = true, Reference = true, PairField = "Orders"), VisibilityContext("Default.TreeNode", 1)]
		[Column("Customer_oid", Mandatory = true), PersistentField("Customer"), Reference("CustOrderOrdersCustomerCustomer", typeof(Customer), Part = true)]
		public Customer Customer { get { return (Customer)_data["Customer"]; } set { _data["Customer"] = value; } }
	}

	/// <summary>A view of a customer built the way designer code builds one.</summary>
	public class CustomerControl : ViewControl
	{
		/// <summary>
		/// Public so the tests can type into the editors and inspect the adapters directly.
		/// </summary>
		public readonly TextEdit NameEdit = new TextEdit(), AgeEdit = new TextEdit();
		public readonly CheckEdit ActiveEdit = new CheckEdit();
		public readonly GridControl OrdersGrid = new GridControl();
		public readonly TextEditAdapter NameAdapter = new TextEditAdapter(), AgeAdapter = new TextEditAdapter();
		public readonly CheckEditAdapter ActiveAdapter = new CheckEditAdapter();
		public readonly GridControlAdapter OrdersAdapter = new GridControlAdapter();
		public readonly Button SaveButton = new Button();
		public readonly ViewController Controller = new ViewController();

		/// <summary>
		/// The view's data type and adapters are set between BeginInit and EndInit, as designer
		/// code does. Only then is the view handed to the controller, whose ControlActionAdapter
		/// lets a click on SaveButton commit the edits.
		/// </summary>
		public CustomerControl()
		{
			((ISupportInitialize)view).BeginInit();
			view.DataType = typeof(Customer);
			// A GridView main view, so tests can cast the grid's DefaultView to GridView to move
			// the focused row.
			OrdersGrid.MainView = new GridView();
			Bind(NameAdapter, NameEdit, "Name");
			Bind(AgeAdapter, AgeEdit, "Age");
			Bind(ActiveAdapter, ActiveEdit, "Active");
			Bind(OrdersAdapter, OrdersGrid, "Orders");
			Controller.Adapters.Add(new ControlActionAdapter(SaveButton));
			Controls.Add(SaveButton);
			((ISupportInitialize)view).EndInit();
			Controller.ControlledViews.Add(view);
		}

		/// <summary>
		/// Links one adapter to its editor and field name, puts the editor on this control and
		/// registers the adapter with the view.
		/// </summary>
		void Bind(FieldAdapter adapter, Control control, string field)
		{
			adapter.Component = control;
			adapter.Field = field;
			Controls.Add(control);
			view.Adapters.Add(adapter);
		}
	}

	public class EvaGuiTests : IDisposable
	{
		/// <summary>
		/// Tables match the Column attributes; Customer_oid is NOT NULL because each order must
		/// reference a customer.
		/// </summary>
		const string Ddl = "CREATE TABLE Customer (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(50) NOT NULL, Active BIT, Age INTEGER);"
			+ "CREATE TABLE CustOrder (Oid GUID NOT NULL PRIMARY KEY, Text VARCHAR(50), Customer_oid GUID NOT NULL)";
		readonly string _cs;
		readonly Application _app;
		readonly Customer _ann;
		readonly Form _form = new Form();

		public EvaGuiTests()
		{
			// The returned connection string also serves Sql, which checks what was really
			// committed.
			_cs = Persistence.EvaSqliteTests.NewDatabase(Ddl);
			ApplicationSpace space = new ApplicationSpace(_cs, "Test", Persistence.EvaSqliteTests.Adapter);
			_app = space.GetApplication(typeof(Eva.DbApp));
			// Orders are linked only by setting their Customer; the pair field makes them appear
			// in Ann's Orders.
			using (ITransaction tx = _app.WriteTransaction())
			{
				_ann = (Customer)_app.CreateInstance(typeof(Customer));
				_ann.Name = "Ann";
				_ann.Age = 30;
				foreach (string text in new string[] { "o1", "o2" })
				{
					CustOrder order = (CustOrder)_app.CreateInstance(typeof(CustOrder));
					order.Customer = _ann;
					order.Text = text;
				}
				tx.Commit();
			}
		}

		public void Dispose()
		{
			_form.Dispose();
		}

		object Sql(string sql)
		{
			return Persistence.EvaSqliteTests.Scalar(_cs, sql);
		}

		/// <summary>
		/// Shows Ann in a new CustomerControl on the shared form.
		/// </summary>
		CustomerControl Show()
		{
			CustomerControl vc = new CustomerControl();
			_form.Controls.Add(vc);
			_form.Show();
			using (_app.ReadTransaction())
				vc.InternalView.DataInstance = _ann;
			// Lets queued window messages run before the test reads the editors.
			System.Windows.Forms.Application.DoEvents();
			return vc;
		}

		[Fact]
		public void ViewShowsValuesAndSaveCommitsEditsToTheDatabase()
		{
			CustomerControl vc = Show();
			Assert.Equal("Ann", vc.NameEdit.Text);
			Assert.Equal("30", vc.AgeEdit.Text);
			Assert.Equal(CheckState.Unchecked, vc.ActiveEdit.CheckState);
			// The grid holds the two orders stored by the constructor.
			Assert.Equal(2, vc.OrdersAdapter.Data.Count);

			vc.NameEdit.Text = "Bob";
			vc.ActiveEdit.CheckState = CheckState.Checked;
			// Typed values stay in the adapters until Save; the database still has no Bob.
			Assert.True(vc.NameAdapter.IsUncommitted);
			Assert.Equal(0L, Sql("SELECT count(*) FROM Customer WHERE Name = 'Bob'"));
			vc.SaveButton.PerformClick();

			// One Save committed both the name and the Active flag.
			Assert.Equal(1L, Sql("SELECT count(*) FROM Customer WHERE Name = 'Bob' AND Active = 1"));
		}

		[Fact]
		public void InvalidValueShowsItsMessageAndIsNotCommitted()
		{
			CustomerControl vc = Show();
			// 200 is above Age's UpperBound 150, so Save commits nothing, Age stays 30, the
			// adapter holds one error message and the form owns a visible box showing its text.
			vc.AgeEdit.Text = "200";
			Assert.True(vc.AgeAdapter.IsUncommitted, "uncommitted");
			vc.SaveButton.PerformClick();
			Assert.Equal(30L, Sql("SELECT Age FROM Customer"));

			IMessage error = (IMessage)Assert.Single(vc.AgeAdapter.Messages);
			Assert.Equal(MessageType.Error, error.MessageType);
			Form box = Assert.Single(_form.OwnedForms);
			Assert.True(box.Visible);
			Assert.Equal(error.Text, box.Text);
		}

		/// <summary>
		/// Builds a view with a single adapter, bracketed by BeginInit and EndInit like
		/// CustomerControl, but with no controller.
		/// </summary>
		static View BindView(Type dataType, FieldAdapter adapter, IComponent component, string field)
		{
			View view = new View();
			((ISupportInitialize)view).BeginInit();
			view.DataType = dataType;
			adapter.Component = component;
			adapter.Field = field;
			view.Adapters.Add(adapter);
			((ISupportInitialize)view).EndInit();
			return view;
		}

		/// <summary>
		/// Sets the text of each MaskBox child of a DevExpress editor, as typing into it would,
		/// rather than the editor's own Text.
		/// </summary>
		static void Type(Control edit, string text)
		{
			foreach (Control inner in edit.Controls)
				if (inner is DevExpress.XtraEditors.Mask.MaskBox)
					inner.Text = text;
		}

		[Fact]
		public void TextTypedIntoAMaskedEditorIsCheckedAgainstTheMaskAsARegularExpression()
		{
			CustomerControl vc = new CustomerControl();
			// The mask is used as a regular expression: "Bob" matches, with B for [A-Z] and "ob"
			// for [a-z]+.
			vc.NameAdapter.MaskString = "[A-Z][a-z]+";
			_form.Controls.Add(vc);
			_form.Show();
			using (_app.ReadTransaction())
				vc.InternalView.DataInstance = _ann;
			Type(vc.NameEdit, "Bob");
			vc.SaveButton.PerformClick();
			Assert.Equal("Bob", Sql("SELECT Name FROM Customer"));
		}

		[Fact]
		public void SpinEditorWithOnlyALowerBoundTakesValuesAboveIt()
		{
			// The shared Age meta field gets a range with only LowerBound 18; the finally puts
			// back the original range whatever the test outcome.
			IMetaField age = _app[typeof(Customer)].MetaFields["Age"];
			ValueRange range = age.ValueRange;
			age.ValueRange = new ValueRange();
			age.ValueRange.LowerBound = 18;
			try
			{
				SpinEdit edit = new SpinEdit();
				View view = BindView(typeof(Customer), new SpinEditAdapter(), edit, "Age");
				using (_app.ReadTransaction())
					view.DataInstance = _ann;
				// 40 is above 18 and no upper bound applies, so the spin editor keeps 40.
				Type(edit, "40");
				Assert.Equal(40m, Convert.ToDecimal(edit.EditValue));
			}
			finally
			{
				age.ValueRange = range;
			}
		}

		[Fact]
		public void AnAdapterThatIgnoresTheStyleControllerKeepsItsColoursWithAMessage()
		{
			CustomerControl vc = Show();
			// With the style controller ignored, the error message for Age 200 still appears but
			// the editor keeps its own Khaki back colour.
			vc.AgeAdapter.IgnoreStyleController = true;
			vc.AgeEdit.BackColor = System.Drawing.Color.Khaki;
			vc.AgeEdit.Text = "200";
			vc.SaveButton.PerformClick();
			Assert.Single(vc.AgeAdapter.Messages);
			Assert.Equal(System.Drawing.Color.Khaki, vc.AgeEdit.BackColor);
		}

		[Fact]
		public void MandatoryMessageGoesWhenAnEmptiedFieldIsFilledAgain()
		{
			CustomerControl vc = Show();
			// With Auto commit every text change is committed as typed. The empty Name breaks
			// Mandatory and gives one message, and typing "Bob" removes it.
			vc.NameAdapter.CommitType = CommitType.Auto;
			vc.NameEdit.Text = "";
			Assert.Single(vc.NameAdapter.Messages);
			vc.NameEdit.Text = "Bob";
			Assert.Empty(vc.NameAdapter.Messages);
		}

		[Fact]
		public void AComboTextThatIsNoValueLeavesTheMandatoryFieldAsItWas()
		{
			// A second customer, Bob, gives the combo more than one customer to list.
			using (ITransaction tx = _app.WriteTransaction())
			{
				((Customer)_app.CreateInstance(typeof(Customer))).Name = "Bob";
				tx.Commit();
			}
			ComboBoxEdit combo = new ComboBoxEdit();
			Button save = new Button();
			_form.Controls.Add(combo);
			View view = BindView(typeof(CustOrder), new ComboBoxEditAdapter(), combo, "Customer");
			ViewController controller = new ViewController();
			controller.Adapters.Add(new ControlActionAdapter(save));
			controller.ControlledViews.Add(view);
			_form.Show();
			CustOrder order;
			using (_app.ReadTransaction())
				view.DataInstance = order = (CustOrder)_ann.Orders[0];
			combo.ShowPopup();
			combo.CancelPopup();
			// "Nobody" names no customer, so Save leaves the order's Customer as Ann.
			combo.Text = "Nobody";
			save.PerformClick();
			using (_app.ReadTransaction())
				Assert.Same(_ann, order.Customer);
		}

		[Fact]
		public void PopupEditorLooksUpWithoutDelayAndClearingItsTextClearsTheField()
		{
			// Anna is added so that "An" is a prefix of both Ann and Anna.
			using (ITransaction tx = _app.WriteTransaction())
			{
				((Customer)_app.CreateInstance(typeof(Customer))).Name = "Anna";
				tx.Commit();
			}
			PopupContainerEdit edit = new PopupContainerEdit();
			_form.Controls.Add(edit);
			TreeViewPopupContainerEditAdapter adapter = new TreeViewPopupContainerEditAdapter();
			// Zero delay makes the lookup run on each text change.
			adapter.AutoLookupDelay = 0;
			adapter.HierarchyField = "Name";
			View view = BindView(typeof(CustOrder), adapter, edit, "Customer");
			CustOrder order;
			using (_app.ReadTransaction())
				view.DataInstance = order = (CustOrder)_ann.Orders.Head;

			// Typing then clearing the text and committing sets Customer to null and leaves
			// nothing uncommitted; the second round checks that the same holds once the field is
			// already null.
			edit.Text = "An";
			edit.Text = "";
			adapter.CommitChange();
			Assert.False(adapter.IsUncommitted);
			using (_app.ReadTransaction())
				Assert.Null(order.Customer);

			edit.Text = "An";
			edit.Text = "";
			adapter.CommitChange();
			Assert.False(adapter.IsUncommitted);
		}

		[Fact]
		public void TreeViewAdapterListsObjectsAndTheirRelations()
		{
			// A tree bound to Ann's Orders lists the orders as root nodes, formatted by Text.
			TreeView tree = new TreeView();
			_form.Controls.Add(tree);
			_form.Show();
			TreeViewAdapter adapter = new TreeViewAdapter();
			View view = BindView(typeof(Customer), adapter, tree, "Orders");
			using (_app.ReadTransaction())
				view.DataInstance = _ann;

			string[] roots = Texts(tree.Nodes);
			// Sorted before comparing, so the test does not depend on the order the adapter adds
			// nodes.
			Array.Sort(roots);
			Assert.Equal(new[] { "o1", "o2" }, roots);
			tree.Nodes[1].Expand();
			// Expanding an order node lists its customer, formatted by Name.
			Assert.Equal(new[] { "Ann" }, Texts(tree.Nodes[1].Nodes));
			tree.SelectedNode = tree.Nodes[1];
			using (_app.ReadTransaction())
				Assert.Equal(tree.Nodes[1].Text, ((CustOrder)adapter.CurrentSelection).Text);

			// A refresh that keeps the top node selected reports it once, as the tree selects it again.
			object top = null;
			// Counts SelectionChanged only for the top order selected just before the refresh.
			int raised = 0;
			using (_app.ReadTransaction())
			{
				tree.SelectedNode = tree.Nodes[0];
				top = adapter.CurrentSelection;
				adapter.SelectionChanged += delegate(object s, SelectionEventArgs e) { if (e.SelectedElement == top) raised++; };
				adapter.Refresh();
			}
			Assert.Equal(1, raised);
		}

		/// <summary>
		/// Mono shows a context menu in a message loop of its own until an item is chosen; a thread
		/// asks the form, while that loop runs, to click the item and close the menu as the user would.
		/// </summary>
		void ChooseFromContextMenu(Func<string> text)
		{
			// Set once the menu has been handled, ending the polling loop.
			bool done = false;
			// Runs on the UI thread. The form's non-public ActiveTracker is null until the menu is
			// open, so the call returns and is tried again on the next poll.
			MethodInvoker choose = delegate
			{
				object tracker = typeof(Control).GetProperty("ActiveTracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form, null);
				if (tracker == null)
					return;
				// Clicks each item of the top menu whose text equals text(); the text is read at
				// that moment, so a value filled in after the menu opened is used.
				Menu menu = (Menu)tracker.GetType().GetField("TopMenu", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tracker);
				foreach (MenuItem item in menu.MenuItems)
					if (item.Text == text())
						item.PerformClick();
				// Deactivating the tracker closes the menu and ends its message loop.
				tracker.GetType().GetMethod("Deactivate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tracker, null);
				done = true;
			};
			// Polls every 100 ms at most 50 times, about five seconds, calling choose on the
			// form's thread; a disposed form ends the thread.
			System.Threading.Thread thread = new System.Threading.Thread(delegate()
			{
				for (int i = 0; i < 50 && !done; i++)
				{
					System.Threading.Thread.Sleep(100);
					try
					{
						_form.Invoke(choose);
					}
					catch (ObjectDisposedException)
					{
						return;
					}
				}
			});
			// Background, so a thread still polling does not keep the process alive.
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Node texts in tree order, for comparing against expected arrays.
		/// </summary>
		static string[] Texts(TreeNodeCollection nodes)
		{
			string[] texts = new string[nodes.Count];
			for (int i = 0; i < texts.Length; i++)
				texts[i] = nodes[i].Text;
			return texts;
		}

		[Fact]
		public void GridContextMenuOffersTheFieldsCommandsAndRunsOne()
		{
			CustomerControl vc = Show();
			string chosen = null;
			bool removeOffered = false;
			// The text is passed as a delegate because chosen is filled only when the grid
			// collects its commands.
			ChooseFromContextMenu(delegate { return chosen; });
			// Records the name of the ViewCreateCommand to click and whether a remove command is
			// offered among the field's commands.
			vc.OrdersAdapter.CommandCollection += delegate(object sender, CommandCollectionEventArgs e)
			{
				foreach (ICommand command in e.Commands)
				{
					if (command.GetType() == typeof(ViewCreateCommand))
						chosen = command.Name;
					removeOffered |= command is Quavito.Eva.Core.Commands.MetaFieldRemoveCommand;
				}
			};
			// A right-button OnMouseUp invoked by reflection opens the grid's context menu without
			// a real mouse, and the helper thread then clicks the create item.
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(vc.OrdersGrid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });

			Assert.NotNull(chosen);
			Assert.True(removeOffered);
			// The create command added a third order to the grid, and Save stores it: 2 + 1 = 3
			// rows.
			Assert.Equal(3, vc.OrdersAdapter.Data.Count);
			vc.SaveButton.PerformClick();
			Assert.Equal(3L, Sql("SELECT count(*) FROM CustOrder"));
		}

		[Fact]
		public void GridWithoutSelectedRowsGivesNoDragBitmap()
		{
			CustomerControl vc = Show();
			((GridView)vc.OrdersGrid.DefaultView).FocusedRowHandle = GridControl.InvalidRowHandle;
			Assert.Null(vc.OrdersAdapter.CreateDragBitmap());
		}

		[Fact]
		public void TheSwapKeyRemovesNothingWhileSwappingIsDisabled()
		{
			CustomerControl vc = Show();
			// The adapter is taken out of the view while its SwapKey becomes Delete and is then
			// added back, with row 0 focused.
			vc.InternalView.Adapters.Remove(vc.OrdersAdapter);
			vc.OrdersAdapter.SwapKey = SwapKey.Delete;
			vc.InternalView.Adapters.Add(vc.OrdersAdapter);
			((GridView)vc.OrdersGrid.DefaultView).FocusedRowHandle = 0;
			MethodInfo keyDown = typeof(GridControl).GetMethod("OnCellsKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
			// With swapping disabled the Delete key leaves both orders in place.
			keyDown.Invoke(vc.OrdersGrid, new object[] { new KeyEventArgs(Keys.Delete) });
			using (_app.ReadTransaction())
				Assert.Equal(2, _ann.Orders.Count);

			vc.OrdersAdapter.EnableSwapping = true;
			// Once swapping is enabled the same key removes the focused order, leaving one.
			keyDown.Invoke(vc.OrdersGrid, new object[] { new KeyEventArgs(Keys.Delete) });
			using (_app.ReadTransaction())
				Assert.Equal(1, _ann.Orders.Count);
		}

		[Fact]
		public void ReconnectThatFailsOtherThanByALostConnectionIsNoSuccess()
		{
			// After Logout, one try at an interval of 1 fails for a reason other than a lost
			// connection, and Wait throws InvalidOperationException.
			_app.Logout();
			Quavito.Eva.Gui.Utilities.Reconnector reconnector = new Quavito.Eva.Gui.Utilities.Reconnector(_app);
			reconnector.IntervalStart = 1;
			reconnector.MaxTries = 1;
			Assert.Throws<InvalidOperationException>(() => reconnector.Wait());
		}
	}
}
