using System;
using ixneVio.Data;
using ixneVio.GuiApi;
using ixneVio.GuiControls;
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
			using (ClientServer.Form.Context.App.ReadTransaction())
				Assert.Same(instance, vc.DataInstance);
		}
	}
}
