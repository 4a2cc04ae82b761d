/*
 * Presents the Uri of an AddressBase as three colon-separated parts, Id, Type and Route, and keeps
 * them in step through the shared _data store. Initialize stores the AddressBase and parses its
 * Uri. Parse replaces the Uri and parses again. Each part's setter writes its value and then
 * rebuilds the whole Uri from all three parts.
 */
using System;
using Quavito.Goma;
using Quavito.Eva;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.Data
{
		[Quavito.Eva.Attributes.ManagedClassAttribute(Application=typeof(Application))]
		public class EdifactUNBAddress:
			ixneVio.Data.IAddressView
		{
			
			public class Fields
			{
				
				public const string Id = "Id";			
				
				public const string Type = "Type";			
				
				public const string Route = "Route";			
				
				public const string AddressBase = "AddressBase";			
			}
			
			[Quavito.Goma.Attributes.DataFieldAttribute()]
			private Quavito.Eva.Core.IData _data;

			public Application Application
			{
				get {
					return (Application)_data.Application;
				}
			}

			[Quavito.Eva.Attributes.ManagedFieldAttribute(Default=0)]
			public string Id
			{
				get {				
					string retVal= (string) _data["Id"];				
					return retVal;
				}
				set {
					_data["Id"] = value;
					ToAddress();
				}
			}
			
			[Quavito.Eva.Attributes.ManagedFieldAttribute]
			public string Type
			{
				get {				
					string retVal= (string) _data["Type"];				
					return retVal;
				}
				set {
					_data["Type"] = value;
					ToAddress();
				}
			}
	
			[Quavito.Eva.Attributes.ManagedFieldAttribute]
			public string Route
			{
				get {				
					string retVal= (string) _data["Route"];				
					return retVal;
				}
				set {
					_data["Route"] = value;
					ToAddress();
				}
			}
	
			[Quavito.Eva.Attributes.ManagedFieldAttribute(Mandatory=true)]
			[Relationship(typeof(ixneVio.Data.AddressBase), Reference=true)]
			public ixneVio.Data.AddressBase AddressBase
			{
				get {								
					ixneVio.Data.AddressBase retVal= (ixneVio.Data.AddressBase) _data["AddressBase"];				
					return retVal;
				}
			}
	
			[Quavito.Eva.Attributes.ManagedMethodAttribute(Quavito.Eva.MethodType.Initialize)]
			private void Initialize(ixneVio.Data.AddressBase ab)
			{
				_data["AddressBase"] = ab;
				FromAddress();
			}
			
			/// <summary>
			/// Splits on ':' and writes _data directly so that the setters' rebuild does not run
			/// mid-parse. For example, "ABC:ZZ:R1" gives Id "ABC", Type "ZZ" and Route "R1". "ABC"
			/// alone sets only Id and leaves Type and Route at their earlier values. A fourth part
			/// is ignored.
			/// </summary>
			protected void FromAddress()
			{
				if(AddressBase.Uri == null)
					return;
				string[] split = AddressBase.Uri.Split(':');
				if(split.Length > 0)
				{
					_data["Id"] = split[0];
					if(split.Length > 1)
					{
						_data["Type"] = split[1];
						if(split.Length > 2)
						{
							_data["Route"] = split[2];
						}
					}			
				}
			}
			
			/// <summary>
			/// Always writes both colons, so Id "ABC" with a null Type and Route gives "ABC::". A
			/// later FromAddress on that Uri reads Type and Route as empty strings.
			/// </summary>
			protected void ToAddress()
			{
				System.Text.StringBuilder retVal = new System.Text.StringBuilder();
				retVal.Append(Id);
				retVal.Append(':');
				retVal.Append(Type);
				retVal.Append(':');
				retVal.Append(Route);
				AddressBase.Uri = retVal.ToString();
			}	

			/// <summary>
			/// Returns true whatever s holds. The Uri is replaced before parsing.
			/// </summary>
			public bool Parse(string s)
			{
				AddressBase.Uri = s;
				FromAddress();
				return true;
			}	

			public static string[] ParseGetParts(string addr)
			{
				string[] retVal = new string[1];
				retVal[0] = addr;
				return retVal;
			}
		}
	
	}
