/*
 * Presents an AddressBase as an FTP URL and keeps the two in step. Reading copies the first
 * ';'-separated part of the base Uri into Url, and setting Url writes it back as the whole Uri.
 */
using System;
using System.Text;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;
using ixneVio.BaseLib;
using ixneVio.Data;

namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(Application))]
	public class FtpAddress : IAddressView
	{
		[Quavito.Goma.Attributes.DataField]
		private IData _data;
		public Application Application
		{
			get { return (Application)_data.Application; }
		}

		[ManagedField(Mandatory = true)]
		[Relationship(typeof(AddressBase), Reference = true)]
		public AddressBase AddressBase
		{
			get { return (AddressBase)_data["AddressBase"]; }
		}

		[ManagedField()]
		public string Url
		{
			get { return (string)_data["Url"]; }
			// Every assignment immediately overwrites AddressBase.Uri, so any ';'-separated parts
			// after the first are dropped.
			set	{ _data["Url"] = value; ToAddress(); }
		}

		[ManagedMethod(MethodType.Initialize)]
		private void Initialize(AddressBase ab)
		{
			_data["AddressBase"] = ab;
			FromAddress();
		}



		protected void FromAddress()
		{
			if ( AddressBase.Uri == null ) return;
			string[] parts = AddressBase.Uri.Split(';');
			// Writes the record directly rather than through the Url setter, which would call
			// ToAddress and rewrite the Uri while it is being read.
			if ( parts.Length > 0 ) _data["Url"] = parts[0];
		}

		protected void ToAddress()
		{
			StringBuilder uri = new StringBuilder();
			uri.Append(Url);
			
			AddressBase.Uri = uri.ToString();
		}

		public static string[] ParseGetPartsParseGetParts(string addr)
		{
			string[] parts = new string[1];

			parts[0] = addr; 
			return parts;
		}

		/// <summary>
		/// Always returns true; s is stored unchanged as the Uri, and Url becomes its text before
		/// the first ';', so "a;b" gives "a".
		/// </summary>
		public bool Parse(string s)
		{
			AddressBase.Uri = s;
			FromAddress();
			return true;
		}

		public class Fields
		{
			public const string AddressBase = "AddressBase";
			public const string Url = "Url";
		}
	}
}
