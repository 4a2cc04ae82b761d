/*
 * Wraps an ANSI X12 interchange address as a type code plus address, and maps the three known type
 * codes to display names and back.
 */
using System;

using ixneVio.Api;
using ixneVio.BaseLib.AnsiX12;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Summary description for AnsiX12InterchangeAddress.
	/// </summary>
	public class AnsiX12InterchangeAddress : IInterchangeAddress
	{
		public string Address;
		public string AddressType;

		public AnsiX12InterchangeAddress(string addr, string addrtyp)
		{
			this.Address = addr;
			this.AddressType = addrtyp;
		}

		public string Uri
		{
			get { return GetURI();}
			set { ParseFromURI(value);}
		}
		public string Name
		{
			get { return GetAddressTypeName(); }
			set { SetAddressTypeByName(value); }
		}
		public ixneVio.Api.AddressType Type
		{
			// Always AnsiX12ISA, whatever the stored type code.
			get { return ixneVio.Api.AddressType.AnsiX12ISA; }
		}
		public string Options
		{
			get {	return null; }
			set {}
		}

		private string GetURI()
		{
			// The type comes first, joined to the address by an asterisk: type "01" and address
			// "123456789" give "01*123456789".
			return string.Join("*",
				new string[] {this.AddressType,this.Address});
		}

		private void ParseFromURI(string value)
		{
		}

		private string GetAddressTypeName()
		{
			// Codes other than 01, 08 and 12, null included, give an empty name.
			switch(this.AddressType)
			{
				case "01" : return "Duns Number";
				case "08" : return "UPC Comm ID";
				case "12" : return "Phone Number";
			}
			return string.Empty;
		}

		private void SetAddressTypeByName(string val)
		{
            // Names are matched exactly, case included; any other name leaves AddressType
            // unchanged.
            switch (val)
            {
                case "Duns Number":
                    this.AddressType = "01";
                    break;
                case "UPC Comm ID":
                    this.AddressType = "08";
                    break;
                case "Phone Number":
                    this.AddressType = "12";
                    break;
            }
			return;
		}
	}
}
