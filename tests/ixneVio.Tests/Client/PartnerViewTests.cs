/*
 * Renames the "ACME" partner in its view and clicks Save on the hosting control's toolbar. It then
 * checks that a partner named "ACME Ltd" is found as saved.
 */
using ixneVio.Data;
using ixneVio.GuiApi;
using ixneVio.GuiControls;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class PartnerViewTests
	{
		[Fact]
		public void PartnerViewSavesAChangedName()
		{
			Partner partner = (Partner)ClientServer.Find(typeof(Partner), "ACME");
			ViewControl vc = ClientServer.Form.ShowObject(partner);
			Assert.IsType<PartnerViewControl>(vc);
			DevExpress.XtraEditors.TextEdit name = ClientServer.Control<DevExpress.XtraEditors.TextEdit>(vc, "_txName");
			// The name box starts out with the stored name.
			Assert.Equal("ACME", name.Text);

			ClientServer.Type(name, "ACME Ltd");
			ClientServer.Click(ClientServer.Form.Context.HostingControl, "_biSave");
			Assert.NotNull(ClientServer.Saved(typeof(Partner), "ACME Ltd"));
		}
	}
}
