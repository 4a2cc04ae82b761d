/*
 * A Key/Value view over an AddressBase whose Uri holds "key=value". Initialize stores the
 * AddressBase and splits its Uri into Key and Value. Setting Key or Value rebuilds the Uri from
 * both. Parse accepts "key=value:name", stores "key=value" as the Uri and the name as
 * AddressBase.Name, then splits the Uri again.
 */
using System;
using System.Text;
using Quavito.Eva.Attributes;

namespace ixneVio.Data
{
	#region DocumentAddress
	
	[ManagedClass(Application=typeof(Application))]
	public class DocumentAddress : IAddressView
	{
		[Quavito.Goma.Attributes.DataField]
		private Quavito.Eva.Core.IData _data;

		//Application
		public Application Application
		{
			get
			{
				return (Application)_data.Application;
			}
		}

		//AddressBase
		[ManagedField (Mandatory=true)]
		[Relationship(typeof(AddressBase),Reference=true)]
		public AddressBase AddressBase
		{
			get
			{
				return (AddressBase)((Quavito.Eva.Core.Persistence.IData)_data)["AddressBase"];
			}
		}

		/// <summary>
		/// AddressBase is stored before FromAddress runs, because FromAddress reads it.
		/// </summary>
		[ManagedMethod (Quavito.Eva.MethodType.Initialize)]
		private void Initialize(AddressBase ab)
		{
			((Quavito.Eva.Core.Persistence.IData)_data)["AddressBase"] = ab;
			FromAddress();
		}

		protected void FromAddress()
		{
			// A null or empty Uri leaves Key and Value unset.
			if( AddressBase.Uri==null || AddressBase.Uri.Length==0)
				return;
			
			// Splits on every '=' but uses only the first two parts: "a=b=c" gives Key "a" and
			// Value "b". A Uri with no '=' leaves Key and Value untouched.
			string[] parts = AddressBase.Uri.Split('=');
			if (parts.Length > 1)
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["Key"] = parts[0];
				((Quavito.Eva.Core.Persistence.IData)_data)["Value"] = parts[1];
			}
		}

		protected void ToAddress()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(this.Key);
			sb.Append('=');
			sb.Append(this.Value);
			// A null Key or Value adds nothing, so with Key "id" and a null Value the Uri becomes
			// "id=".
			AddressBase.Uri = sb.ToString();
		}

		#region IAddressView Members

		/// <summary>
		/// Set an address string and parse it for Key and Value
		/// </summary>
		/// <param name="s">Address string to parse</param>
		/// <returns></returns>
		public bool Parse(string s)
		{
			string[] parts;
			try
			{
				// A missing '=' or ':' makes ParseGetParts throw IndexOutOfRangeException, which
				// returns false with nothing changed. A null s throws NullReferenceException,
				// which is not caught here.
				parts = ParseGetParts(s);
			}
			catch (IndexOutOfRangeException)
			{
				return false;
			}
			// ParseGetParts returns three elements whenever it succeeds, so both branches run.
			if (parts.Length > 0)
			{
				AddressBase.Uri = parts[0];
			}
			if (parts.Length > 2)
			{
				AddressBase.Name = parts[2];
			}
			FromAddress();
			return true;
		}

		public static string[] ParseGetParts(string addr)
		{
			string[] parts = new string[3];

			string[] p1 = addr.Split('=');
			// For "id=123:Main", p1 is ["id","123:Main"] and p2 is ["123","Main"], so parts become
			// ["id=123", "", "Main"]. Text after a second '=' or ':' is dropped.
			string[] p2 = p1[1].Split(':');

			parts[0] = p1[0] + "=" + p2[0];
			parts[1] = string.Empty;
			parts[2] = p2[1];
			return parts;
		}

		[ManagedField]
		public string Key
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["Key"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["Key"] = value;
				// Each setter rebuilds the Uri from the new value and the other current one.
				ToAddress();
			}
		}

		[ManagedField]
		public string Value
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["Value"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["Value"] = value;
				ToAddress();
			}
		}

		#endregion

		//Property
		#region Nested class Fields

		public class Fields
		{
			public const string AddressBase = "AddressBase";
			public const string Key = "Key";
			public const string Value = "Value";
		}

		#endregion

	}
	
	#endregion
}
