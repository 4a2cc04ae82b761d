/*
 * Opens the "In" message box's list and edits its first row. It then checks that the hosting
 * control shows a message viewer whose message has the subject "Order 1".
 */
using ixneVio.Data;
using ixneVio.GuiApi;
using ixneVio.GuiControls;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class MessageListTests
	{
		[Fact]
		public void MessageListOpensAMessageInTheMessageViewer()
		{
			object box = ClientServer.Find(typeof(MessageBox), "In");
			ViewControl list = ClientServer.Form.ShowObject(box);
			Assert.IsType<MessageGridControl>(list);
			ClientServer.Field<DevExpress.XtraGrid.Views.Grid.GridView>(list, "_gvMsgItems").FocusedRowHandle = 0;
			ClientServer.Click(list, "_biEditMessage");

			ViewControl viewer = ClientServer.Form.Context.HostingControl.HostedControl;
			Assert.IsType<MessageEditorViewControl>(viewer);
			// The subject is read inside a read transaction of the client's application.
			using (ClientServer.Form.Context.App.ReadTransaction())
				Assert.Equal("Order 1", ((Message)viewer.DataInstance).Subject);
		}
	}
}
