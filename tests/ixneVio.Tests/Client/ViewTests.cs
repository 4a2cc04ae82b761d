/*
 * Opening the "in" channel must host a channel view on that same object. The
 * delete-location-articles command must remove the two articles a simulated user selects in its
 * dialog. A timer started before the command runs acts as that user.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using ixneVio.Data;
using ixneVio.GuiApi;
using ixneVio.GuiControls;
using ixneVio.GuiControls.Controls;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class ViewTests
	{
		[Fact]
		public void ViewOpensOnItsObject()
		{
			object instance = ClientServer.Find(typeof(CoreChannel), "in");
			ViewControl vc = ClientServer.Form.ShowObject(instance);
			Assert.IsType<ChannelViewControl>(vc);
			Assert.Same(vc, ClientServer.Form.Context.HostingControl.HostedControl);
			// DataInstance is compared inside a read transaction.
			using (ClientServer.Form.Context.App.ReadTransaction())
				Assert.Same(instance, vc.DataInstance);
		}

		[Fact]
		public void DeleteLocationArticlesDeletesTheSelectedArticles()
		{
			ixneVio.Data.Application app = ClientServer.Form.Context.App;
			Location location;
			// The partner, its location and articles A1, A2 and A3 are committed in one write
			// transaction before the command runs.
			using (Quavito.Eva.Core.ITransaction tx = app.WriteTransaction())
			{
				Partner partner = app.Node.CreateTradingPartner();
				partner.Name = "Articles Inc";
				location = partner.CreateLocation();
				location.Name = "Store";
				foreach (string number in new[] { "A1", "A2", "A3" })
					location.CreateArticle().ArticleNumber = number;
				tx.Commit();
			}
			// In the command's dialog the user selects the first two rows and deletes them.
			string kept = null;
			Timer user = new Timer();
			user.Interval = 50;
			// Every 50 ms this looks for a visible LocationArticleSelection. Once it finds one, it
			// stops the timer so it acts only once, selects rows 0 and 1, clicks Delete and closes
			// the dialog.
			user.Tick += delegate
			{
				foreach (Form f in System.Windows.Forms.Application.OpenForms)
				{
					if (!(f is LocationArticleSelection) || !f.Visible) continue;
					user.Stop();
					GridView rows = (GridView)ClientServer.Field<GridControl>(f, "_egvArticles").MainView;
					kept = ((Article)rows.GetRow(2)).ArticleNumber;
					rows.SelectRow(0);
					rows.SelectRow(1);
					ClientServer.Field<ToolStripMenuItem>(f, "_miDelete").PerformClick();
					f.Close();
					return;
				}
			};
			user.Start();
			// the command is offered in the Readable view mode only
			Type command = typeof(LocationArticleSelection).Assembly.GetType("ixneVio.GuiControls.Commands.DeleteLocationArticlesCommand");
			((Quavito.Services.Commands.ICommand)Activator.CreateInstance(command, app[typeof(Location)])).Execute(new Quavito.Services.Commands.CommandContext(app, location));
			// Stops the timer even if the dialog was never seen.
			user.Stop();
			// Exactly one article must remain, and it must be the one recorded as kept. That
			// number is read from the grid rather than assumed, so the check holds whatever order
			// the rows are listed in.
			using (app.ReadTransaction())
				Assert.Equal(kept, ((Article)Assert.Single(location.Articles)).ArticleNumber);
		}
	}
}
