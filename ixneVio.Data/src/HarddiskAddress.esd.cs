/*
 * Presents an AddressBase whose Uri holds a directory as an editable Directory field. Initialize
 * stores the AddressBase and then copies the Uri text before the first ';' into Directory. Setting
 * Directory pushes the value into Uri, and Parse pushes the other way.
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
	public class HarddiskAddress : IAddressView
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
			public const string Directory = ("Directory");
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
		
		[ManagedField]
		public string Directory
		{
			set
			{
				this._data[Fields.Directory] = (value);
				// Uri is rebuilt from Directory alone, so any text after ';' is lost. For example,
				// after Parse("C:\in;x"), setting Directory to "C:\in" leaves Uri as "C:\in".
				ToAddress();
			}
			get
			{
				string value = (string)(this._data[Fields.Directory]);
				return value;
			}
		}
		
		[ManagedMethod(MethodType.Initialize)]
		private void Initialize(global::ixneVio.Data.AddressBase ab)
		{
			this._data[Fields.AddressBase] = (ab);
			// The AddressBase slot must be filled first, because FromAddress reads
			// AddressBase.Uri.
			FromAddress();
		}
		
		/// <summary>
		/// Keeps only the text before the first ';'. For example, "C:\in;x" gives "C:\in". Split
		/// always returns at least one element, so the branch always runs. A null Uri leaves
		/// Directory unchanged.
		/// </summary>
		protected void FromAddress()
		{
			string addr = this.AddressBase.Uri;
			if (addr == null)
				return;
			string[] arr = addr.Split(';');
			if (arr.Length > 0)
			{
				string x1 = arr[0];
				
				// Writes the slot rather than the property, so ToAddress is not called and Uri
				// keeps any text after ';'.
				this._data[Fields.Directory] = (x1);
			}
		}
		
		protected void ToAddress()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// StringBuilder.Append(null) appends nothing, so a null Directory sets Uri to the
			// empty string.
			sb.Append(Directory);
			
			this.AddressBase.Uri = (sb.ToString());
		}
		
		public bool Parse(string s)
		{
			this.AddressBase.Uri = (s);
			FromAddress();
			// Returns true for every input. No string is rejected.
			return true;
		}
		
		public static string[] ParseGetParts(string addr)
		{
			// Returns the whole address as the only part, without splitting on ';'.
			string[] rv = new string[] { addr };
			return rv;
		}
	}
}
