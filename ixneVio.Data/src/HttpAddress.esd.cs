/*
 * Presents an AddressBase whose Uri holds an HTTP address as an editable Url field, working the
 * same way as HarddiskAddress. Initialize stores AddressBase and fills Url from the text before
 * the first ';'. Setting Url rewrites Uri, and Parse rewrites Uri and then refills Url.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using ixneVio.Data;
using ixneVio.Api;

namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(global::ixneVio.Data.Application))]
	public class HttpAddress : IAddressView
	{
		[Quavito.Goma.Attributes.DataField]
		private IData _data;
		
		public new global::ixneVio.Data.Application Application
		{
			get { return (global::ixneVio.Data.Application)(_data.Application); }
		}
		
		public class Fields
		{
			public const string AddressBase = ("AddressBase");
			public const string Url = ("Url");
		}
		[ManagedField(Mandatory = true)]
		[Relationship(typeof(global::ixneVio.Data.AddressBase), Reference = true)]
		public global::ixneVio.Data.AddressBase AddressBase
		{
			get
			{
				global::ixneVio.Data.AddressBase value = (global::ixneVio.Data.AddressBase)(this._data[Fields.AddressBase]);
				return value;
			}
		}
		
		[ManagedMethod(MethodType.Initialize)]
		private void Initialize(global::ixneVio.Data.AddressBase ab)
		{
			this._data[Fields.AddressBase] = (ab);
			FromAddress();
		}
		
		[ManagedField]
		public string Url
		{
			set
			{
				this._data[Fields.Url] = (value);
				// Uri becomes exactly the new Url, so any suffix after ';' is dropped. A null Url
				// gives an empty Uri.
				ToAddress();
			}
			get
			{
				string value = (string)(this._data[Fields.Url]);
				return value;
			}
		}
		
		protected void FromAddress()
		{
			string addr = this.AddressBase.Uri;
			if (addr == null)
				return;
			string[] arr = addr.Split(';');
			if (arr.Length > 0)
			{
				string x1 = arr[0];
				
				// Writes the slot directly, so ToAddress does not run and Uri is left as parsed.
				this._data[Fields.Url] = (x1);
			}
		}
		
		protected void ToAddress()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(Url);
			
			this.AddressBase.Uri = (sb.ToString());
		}
		
		public bool Parse(string s)
		{
			this.AddressBase.Uri = (s);
			FromAddress();
			// Returns true for every input. Nothing is rejected.
			return true;
		}
		
		public static string[] ParseGetParts(string addr)
		{
			string[] rv = new string[] { addr };
			return rv;
		}
	}
}
