/*
 * Holds an EDIFACT interchange address as address, type code and route, taken from a UNB element
 * by EdifactInterchange.
 */
using System;

using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Summary description for EdiInterchangeAddress.
	/// </summary>
	public class EdiInterchangeAddress : IInterchangeAddress
	{
		public string Address;
		public string AddressType;
		public string Route;

		public EdiInterchangeAddress(string addr, string addrtyp, string route)
		{
			this.Address = addr;
			this.AddressType = addrtyp;
			this.Route = route;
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
			get { return ixneVio.Api.AddressType.EdifactUNB; }
		}
		public string Options
		{
			get {	return null; }
			set {}
		}

		private string GetURI()
		{
			// Parts are joined in this order with colons, and string.Join treats a null route as
			// empty, so address "4000001000002" with type "14" and no route gives
			// "4000001000002:14:".
			return string.Join(":",
				new string[] {this.Address,this.AddressType,this.Route});
		}

		private void ParseFromURI(string value)
		{
		}

		private string GetAddressTypeName()
		{
			// Only type code 14 has a name; every other code gives an empty string.
			if(this.AddressType == "14")
				return "GLN";
			return string.Empty;
		}

		private void SetAddressTypeByName(string val)
		{
			if(val == "GLN")
				this.AddressType = "14";
			return;
		}

	}
}
