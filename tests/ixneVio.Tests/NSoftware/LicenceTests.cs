using System.ComponentModel;
using nsoftware.SynoVel;
using Xunit;

namespace ixneVio.Tests.NSoftware
{
	/// <summary>
	/// Each component made as a caller makes it, then its first operation: the vendor's licence
	/// classes are absent, so only what the code's own licence check lets through gets that far.
	/// </summary>
	public class LicenceTests
	{
		[Fact]
		public void ReceiversAndAs1SenderAreRefusedWithoutAKeyAndAnInitKeyIsRefused()
		{
			Assert.Throws<LicenseException>(() => new As1sender());
			Assert.Throws<LicenseException>(() => new As1receiver());
			Assert.Throws<LicenseException>(() => new As2receiver());
			Assert.Throws<LicenseException>(() => new As3receiver());
			Assert.Throws<LicenseException>(() => new As2sender("key"));
			Assert.Throws<LicenseException>(() => new As3sender("key"));
		}

		[Fact]
		public void SendersKeepConfigAndCheckTheirInputButReachNoTransport()
		{
			using (As2sender sender = new As2sender())
			{
				sender.Config("AbsoluteTimeout=true");
				Assert.Equal("True", sender.Config("AbsoluteTimeout"));
				SynoVelException e = Assert.Throws<SynoVelAs2senderException>(() => sender.Post());
				Assert.Equal(651, e.Code);
				sender.AS2From = "me";
				sender.AS2To = "you";
				sender.EDIData = "ISA*00";
				sender.URL = "http://127.0.0.1:1/as2";
				e = Assert.Throws<SynoVelAs2senderException>(() => sender.Post());
				Assert.NotEqual(651, e.Code);
			}
			using (As3sender sender = new As3sender())
			{
				sender.RemoteHost = "127.0.0.1";
				Assert.Throws<SynoVelAs3senderException>(() => sender.Logon());
			}
		}
	}
}
