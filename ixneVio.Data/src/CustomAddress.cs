/*
 * Presents an AddressBase's Uri as up to four colon-separated ids, Id to Id4, kept in the shared
 * _data store. Initialize stores the AddressBase and splits its Uri with FromAddress. After that,
 * each id setter writes its own value and then rebuilds the whole Uri from all four ids with
 * ToAddress, so the Uri and the ids stay in step in both directions. Parse replaces the Uri and
 * splits it again.
 */
using System;
using System.Text;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva;
using Quavito.Eva.Attributes;

namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(Application))]
	public class CustomAddress : IAddressView
	{
		[Quavito.Goma.Attributes.DataField] private Quavito.Eva.Core.IData _data;

		#region IBinding Elements

		public Application Application 
		{ 
			get { return (Application) _data.Application; }
		}

		#endregion

		[ManagedField(Default = 0)]
		public string Id
		{
			get { string ret = (string)_data["Id"]; return ret; }
			// ToAddress writes AddressBase.Uri, so AddressBase must already be set, as Initialize
			// does, before any id is assigned.
			set { _data["Id"] = value; ToAddress(); }
		}


		[ManagedField]
		public string Id2
		{
			get { string ret = (string)_data["Id2"]; return ret; }
			set { _data["Id2"] = value; ToAddress(); }
		}

		[ManagedField(Mandatory = true), Relationship(typeof(AddressBase), Reference = true)]
		public AddressBase AddressBase
		{
			get { AddressBase ret = (AddressBase)_data["AddressBase"]; return ret; }
		}

		[ManagedField]
		public string Id3
		{
			get { string ret = (string)_data["Id3"]; return ret; }
			set { _data["Id3"] = value; ToAddress(); }
		}

		[ManagedField]
		public string Id4
		{
			get { string ret = (string)_data["Id4"]; return ret; }
			set { _data["Id4"] = value; ToAddress(); }
		}

		public class Fields
		{
			public const string Id = "Id";
			public const string Id2 = "Id2";
			public const string Id3 = "Id3";
			public const string Id4 = "Id4";
			public const string AddressBase = "AddressBase";
		}

		#region IAddressView Members

		[ManagedMethod(MethodType.Initialize)]
		private void Initialize(AddressBase ab)
		{
			_data["AddressBase"] = ab;
			FromAddress();
		}

		protected void FromAddress()
		{
			// Colon-separated pieces fill Id to Id4 in order. Pieces past the fourth are dropped,
			// and fields beyond the piece count are cleared.
			if (AddressBase.Uri == null)
				return;
			// Reached only with a non-null Uri; a null one leaves the ids as they were instead of
			// clearing them.
			string[] parts = AddressBase.Uri.Split(':');

			if (parts.Length > 0)
			{
				_data["Id2"] = null;
				_data["Id3"] = null;
				_data["Id4"] = null;
				_data["Id"] = parts[0];
				if (parts.Length > 1)
				{
					_data["Id2"] = parts[1];
					if (parts.Length > 2)
					{
						_data["Id3"] = parts[2];
						if (parts.Length > 3)
							_data["Id4"] = parts[3];
					}
				}
			}
		}

		protected void ToAddress()
		{
			// An empty or null id keeps its colon while a later id is set, so each id keeps its
			// place: Id "a", Id2 "", Id3 "c" gives "a::c". Trailing empty ids are left out.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			if (Id != null && Id != string.Empty)
				sb.Append(Id);

			// Concatenation treats null as empty, so this tests whether any later id has text; Id
			// "", Id2 null, Id3 null and Id4 "d" give ":::d".
			if (Id2 + Id3 + Id4 != string.Empty)
			{
				sb.Append(':');
				sb.Append(Id2);
			}

			if (Id3 + Id4 != string.Empty)
			{
				sb.Append(':');
				sb.Append(Id3);
			}

			if (Id4 != null && Id4 != string.Empty)
			{
				sb.Append(':');
				sb.Append(Id4);
			}

			AddressBase.Uri = sb.ToString();
		}

		public bool Parse(string s)
		{
			AddressBase.Uri = s;
			FromAddress();
			// Always returns true, because the string is not checked and any number of colons is
			// accepted.
			return true;
		}

		public static string[] ParseGetParts(string addr)
		{
			// Returns the whole address as its single part, without splitting on colons.
			return new string[] { addr };
		}

		#endregion
	}
}
