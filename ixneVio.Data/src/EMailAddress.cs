/*
 * Presents the Uri of an AddressBase as a User part and a Domain part joined by '@', and keeps
 * both forms in step inside the shared _data store. Initialize stores the AddressBase and parses
 * its Uri. Parse replaces the Uri and parses again. The User and Domain setters write their part
 * and then rebuild the Uri.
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
		public class EMailAddress:
			ixneVio.Data.IAddressView
		{
			
			/// <summary>
			/// Key names that match the strings used with the _data indexer below.
			/// </summary>
			public class Fields
			{
				
				public const string AddressBase = "AddressBase";			
				
				public const string User = "User";			
				
				public const string Domain = "Domain";			
			}
			
			[Quavito.Goma.Attributes.DataFieldAttribute()]
			private Quavito.Eva.Core.IData _data;

			public Application Application
			{
				get {
					return (Application)_data.Application;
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
				
			[Quavito.Eva.Attributes.ManagedFieldAttribute]
			public string User
			{
				get {				
					string retVal= (string) _data["User"];				
					return retVal;
				}
				set {
					_data["User"] = value;
					ToAddress();
				}
			}
	
			[Quavito.Eva.Attributes.ManagedFieldAttribute]
			public string Domain
			{
				get {
					string retVal= (string) _data["Domain"];
					return retVal;
				}
				set {
					_data["Domain"] = value;
					ToAddress();
				}
			}

			[Quavito.Eva.Attributes.ManagedMethodAttribute(Quavito.Eva.MethodType.Initialize)]
			private void Initialize(ixneVio.Data.AddressBase ab)
			{
				_data["AddressBase"] = ab;		
				FromAddress();
			}
			
			protected void FromAddress()
			{
				if(AddressBase.Uri == null)
				{
					return;
				}
				string[] split = AddressBase.Uri.Split('@');
				if(split.Length > 0)
				{
					_data["User"] = split[0];
					if(split.Length > 1)
					{
						_data["Domain"] = split[1];
					}			
				}
			}
			
			protected void ToAddress()
			{
				System.Text.StringBuilder retVal = new System.Text.StringBuilder();
				retVal.Append(User);
				retVal.Append('@');				
				retVal.Append(Domain);
				AddressBase.Uri = retVal.ToString();
			}	

			/// <summary>
			/// Returns true whatever s holds. The Uri is replaced before parsing, and any part
			/// missing from s keeps its earlier value.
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
