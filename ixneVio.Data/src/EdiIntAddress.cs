/*
 * Presents the Uri of an AddressBase as a single Id and keeps the two in step through the shared
 * _data store. Initilize stores the AddressBase and reads Id from its Uri. Parse replaces the Uri
 * and reads it again. Setting Id rewrites the Uri.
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
		public class EdiIntAddress:
			ixneVio.Data.IAddressView
		{
			
			public class Fields
			{
				
				public const string AddressBase = "AddressBase";			
				
				public const string Id = "Id";			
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

			[Quavito.Eva.Attributes.ManagedMethodAttribute(Quavito.Eva.MethodType.Initialize)]
			private void Initilize(ixneVio.Data.AddressBase ab)
			{
				_data["AddressBase"] = ab;		
				FromAddress();
			}
			
			/// <summary>
			/// Takes the text before the first ';' as Id, so "X1;more" gives "X1" and the rest is
			/// not stored. It writes _data directly so that the Id setter's rebuild is not
			/// triggered.
			/// </summary>
			protected void FromAddress()
			{
				if(AddressBase.Uri == null)
				{
					return;
				}
				string[] split = AddressBase.Uri.Split(';');
				if(split.Length > 0)
				{
					_data["Id"] = split[0];			
				}
			}
			
			/// <summary>
			/// Sets the Uri to Id alone, so after setting Id to "X1" the Uri is "X1" with no ';'
			/// part.
			/// </summary>
			protected void ToAddress()
			{
				System.Text.StringBuilder retVal = new System.Text.StringBuilder();
				retVal.Append(Id);
				AddressBase.Uri = retVal.ToString();
			}	

			public bool Parse(string s)
			{
				AddressBase.Uri = s;
				FromAddress();
				return true;
			}	

			/// <summary>
			/// Returns the input unchanged as a one-element array.
			/// </summary>
			public static string[] ParseGetParts_ParseGetParts(string addr)
			{
				string[] retVal = new string[1];
				retVal[0] = addr;
				return retVal;
			}	

			[Quavito.Eva.Attributes.ManagedFieldAttribute]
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
		}
	
	}
