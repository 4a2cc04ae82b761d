using System;
using ixneVio.Data;
using ixneVio.GuiApi;
using ixneVio.GuiControls;
using ixneVio.GuiControls.Controls;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class ViewTests
	{
		[Theory]
		[InlineData(typeof(CoreChannel), "in", typeof(ChannelViewControl))]
		[InlineData(typeof(CoreEventListener), "nightly", typeof(EventListenerViewControl))]
		[InlineData(typeof(EntityAnalyzer), "edifact", typeof(AnalyzerViewControl))]
		[InlineData(typeof(LookupTableType), "Units", typeof(LookupTableTypeControl))]
		[InlineData(typeof(VariableDefinition), "GLN", typeof(VariableDefinitionViewControl))]
		public void ViewOpensOnItsObject(Type type, string name, Type view)
		{
			object instance = ClientServer.Find(type, name);
			ViewControl vc = ClientServer.Form.ShowObject(instance);
			Assert.IsType(view, vc);
			Assert.Same(vc, ClientServer.Form.Context.HostingControl.HostedControl);
			using (ClientServer.Form.Context.App.ReadTransaction())
				Assert.Same(instance, vc.DataInstance);
		}
	}
}
