using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using nsoftware.SynoVel;
using Xunit;

namespace ixneVio.Tests.NSoftware
{
	/// <summary>
	/// Each component made as a caller makes it: the vendor's licence classes are absent and no key
	/// is known, so none may construct, at run time, under a design-time licence context or with an
	/// init key.
	/// </summary>
	public class LicenceTests
	{
		[Theory]
		[InlineData(typeof(As1sender))]
		[InlineData(typeof(As1receiver))]
		[InlineData(typeof(As2sender))]
		[InlineData(typeof(As2receiver))]
		[InlineData(typeof(As3sender))]
		[InlineData(typeof(As3receiver))]
		public void AComponentIsRefusedWithoutAKeyAtRunAndDesignTimeAndAnInitKeyIsRefused(Type component)
		{
			AssertRefused(() => Activator.CreateInstance(component));
			AssertRefused(() => Activator.CreateInstance(component, "key"));
			LicenseContext runtime = LicenseManager.CurrentContext;
			LicenseManager.CurrentContext = new DesigntimeLicenseContext();
			try
			{
				AssertRefused(() => Activator.CreateInstance(component));
			}
			finally
			{
				LicenseManager.CurrentContext = runtime;
			}
		}

		private static void AssertRefused(Func<object> create)
		{
			TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => create());
			Assert.IsType<LicenseException>(e.InnerException);
		}
	}
}
