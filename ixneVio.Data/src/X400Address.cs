/*
 * Splits an X.400 address string held in AddressBase.Uri into editable parts and rebuilds it
 * whenever a part changes. Parsing breaks the lower-cased text into tokens and builds a sorted
 * key/value table from them, and FromAddress copies the known keys into the data store. Each
 * property setter calls ToAddress, which reassembles the parts and normalises the result back into
 * AddressBase.Uri. NormalizeX400Address uses the same table to emit keys in the fixed order of
 * X400AddressElements.
 */
using System;
using System.Collections.Generic ;
using System.Text ;
using ixneVio.BaseLib ;
using Quavito.Eva ;
using Quavito.Eva.Attributes ;
using Quavito.Eva.Core ;
using Quavito.Collections ;

namespace ixneVio.Data
{
	[ ManagedClass( Application = typeof( Application ) ) ]
	public class X400Address : IAddressView
	{

		public class Fields
		{
			public const string AddressBase = "AddressBase" ;
			public const string Country = "Country" ;
			public const string AdministrativeDomain = "AdministrativeDomain" ;
			public const string PrivateDomain = "PrivateDomain" ;
			public const string Organisation = "Organisation" ;
			public const string OrganisationUnit1 = "OrganisationUnit1" ;
			public const string Surname = "Surname" ;
			public const string CommonName = "CommonName" ;
			public const string GivenName = "GivenName" ;
			public const string DDAType = "DDAType" ;
			public const string DDAValue = "DDAValue" ;
		}



		/// <summary>
		/// Parallel arrays: the element key at index i is copied to the data field at the same
		/// index, and a null field means that key is not copied, as with "i", "ou2" and "dda".
		/// </summary>
		static string[] X400AddressElements = { "c", "a", "p", "o", "s", "g", "i", "ou1", "ou2", "dda" } ;
		static string[] X400AddressFields = { "Country", "AdministrativeDomain", "PrivateDomain", "Organisation", "Surname", "GivenName", null, "OrganisationUnit1", null, null } ;


		/// <summary>
		/// Returns null for null or empty input; otherwise it lower-cases the text, tabulates it
		/// and rebuilds it, so the output order depends only on X400AddressElements and not on the
		/// key order of the input.
		/// </summary>
		public static string NormalizeX400Address( string srcaddr)
		{

			string result = null ;
			if ( srcaddr == null || srcaddr == string.Empty ) return result ;
			// Convert to lowercase.

			srcaddr = srcaddr.ToLower() ;

			SortedDictionary<string, string> hashtable = X400AddressToHash( srcaddr ) ;
			return X400HashToAddress( hashtable ) ;
		}

		/// <summary>
		/// Walks the keys in X400AddressElements order and joins those present with semicolons;
		/// keys not in that list are dropped. A dda value that holds a colon is split into key and
		/// value, so dda "x:y" becomes "dda:x=y", and {c="de", o="acme"} becomes "c=de;o=acme".
		/// </summary>
		static string X400HashToAddress( SortedDictionary<string, string> addr )
		{
			StringBuilder s = new StringBuilder() ;

			foreach( string key in X400AddressElements )
			{
				if ( addr.ContainsKey( key ) )
				{
					if ( s.Length > 0 ) s.Append( ";" ) ;
					string key2 = key ;
                    string value = addr[key] ;
					if ( key == "dda" && value.Contains( ":" ) )
					{
						int i = value.IndexOf( ':' ) ;
						key2 = key2 + ":" + value.Substring( 0, i ) ; 
						value = value.Substring( i + 1 ) ;
					}
					s.Append( key2 + "=" + value );
				}
			}

			return s.ToString() ;
		}

		/// <summary>
		/// Reads the tokens as key, value pairs; a trailing key with no value gets an empty string,
		/// and empty keys are skipped. A key starting with dda consumes three tokens, so
		/// ["dda","x","y"] becomes key "dda:x" with value "y". SortedDictionary.Add throws if a key
		/// appears twice.
		/// </summary>
		static SortedDictionary<string, string> X400AddressToHash( string srcaddr )
		{
			SortedDictionary<string, string> hashtable = new SortedDictionary<string, string>() ;

			if( srcaddr == null || srcaddr == String.Empty ) return hashtable ;

			string[] arr = StringTools.SplitLine( srcaddr.ToLower(), "; =:", "", "", "", true);

			for(int i = 0; i < arr.Length; i++)
			{
				string key = arr[i] ;
				string value = String.Empty;
				if(i < arr.Length - 1)
				{
					i++;
					value = arr[i];
				}
				if ( key != null && key != string.Empty )
				{
					if( key.StartsWith("dda") && i < arr.Length - 1 )
					{
						key = key + ":" + arr[i] ;
						value = arr[++i] ;
					}
					hashtable.Add( key, value);
				}
			}
			return hashtable ;
		}


		[ Quavito.Goma.Attributes.DataField ]
		IData _data ;

		public Application Application
		{
			get { return (Application)_data.Application ; }
		}


		[ ManagedField( Mandatory=true ) ]
		[ Relationship( typeof( AddressBase ), Reference=true ) ]
		public AddressBase AddressBase
		{
			get { return (AddressBase)_data[ "AddressBase" ] ; }
		}


		/// <summary>
		/// AddressBase must be stored before FromAddress runs, because FromAddress reads its Uri.
		/// </summary>
		[ ManagedMethod( MethodType.Initialize ) ]
		void Initialize(AddressBase ab)
		{
			_data[ "AddressBase" ] = ab ;
			FromAddress() ;
		}

		/// <summary>
		/// Writes straight to _data rather than through the property setters, so loading the parts
		/// does not trigger ToAddress and rewrite the Uri midway. Fields whose keys are absent from
		/// the address keep their current values.
		/// </summary>
		protected void FromAddress()
		{
			SortedDictionary<string, string> hashtable = X400AddressToHash( AddressBase.Uri ) ;

			for ( int i = 0; i < X400AddressElements.Length ; i++ )
			{
				if ( hashtable.ContainsKey( X400AddressElements[i] ) &&
					 i < X400AddressFields.Length && X400AddressFields[i] != null )
				{
					_data[ X400AddressFields[i] ] = hashtable[ X400AddressElements[i] ] ;
				}
			}

			if ( hashtable.ContainsKey( "dda" ) )
			{
				string s = hashtable[ "dda" ] ;
				if ( s.Contains( ":" ) )
				{
					int i = s.IndexOf( ":" ) ;
					_data[ "DDAType" ] = s.Substring( 0, i ) ;
					_data[ "DDAValue" ] = s.Substring( i ) ;
				}
			}
		}


		/// <summary>
		/// Emits the parts in the order c, a, p, o, ou1, s, g, dda, then passes the text through
		/// NormalizeX400Address, which lower-cases it and reorders it by X400AddressElements.
		/// </summary>
		protected void ToAddress()
		{
			StringBuilder builder = new StringBuilder() ;
			if ( Country != null && Country != string.Empty )
			{
				builder.Append( "c=" + Country ) ;
			}
			if ( AdministrativeDomain != null && AdministrativeDomain != string.Empty )
			{
				builder.Append( ";" ) ;
				builder.Append( "a=" + AdministrativeDomain ) ;
			}
			if ( PrivateDomain != null && PrivateDomain != string.Empty )
			{
				builder.Append( ";" ) ;
				builder.Append( "p=" + PrivateDomain ) ;
			}
			if ( Organisation != null && Organisation != string.Empty )
			{
				builder.Append( ";" ) ;
				builder.Append( "o=" + Organisation ) ;
			}
			if ( OrganisationUnit1 != null && OrganisationUnit1 != string.Empty )
			{
				builder.Append( ";" ) ;
				builder.Append( "ou1=" + OrganisationUnit1 ) ;
			}
			if ( Surname != null && Surname != string.Empty )
			{
				builder.Append( ";" ) ;
				builder.Append( "s=" + Surname ) ;
			}
			if ( GivenName != null && GivenName != string.Empty )
			{
				builder.Append( ";" ) ;
				builder.Append( "g=" + GivenName ) ;
			}
			if ( DDAType != null && DDAType != string.Empty )
			{
				builder.Append( ";" ) ;
				builder.AppendFormat("dda:{0}={1}", DDAType, DDAValue) ;
			}

			AddressBase.Uri = NormalizeX400Address( builder.ToString() ) ;
		}

		/// <summary>
		/// Stores the string as the address and parses it into its parts.
		/// </summary>
		public bool Parse( string s )
		{
			AddressBase.Uri = s ;
			FromAddress() ;
			// Always reports success; the raw string is kept in Uri without normalising.
			return true ;
		}

		/// <summary>
		/// Returns the whole address as its only part, without splitting it.
		/// </summary>
		public static string[] ParseGetPartsParseGetParts(string addr)
		{
			return new string[]{ addr } ;
		}

		

		/// <summary>
		/// Every part setter stores its value first and then calls ToAddress, so the rebuilt Uri
		/// already includes the new value.
		/// </summary>
		[ ManagedField() ]
		public string Country {
			get { return (string)_data[ "Country" ] ; }
			set {
				_data[ "Country" ] = value ;
				ToAddress() ;
			}
		}

		[ ManagedField() ]
		public string AdministrativeDomain
		{
			get { return (string)_data[ "AdministrativeDomain" ] ; }
			set {
				_data[ "AdministrativeDomain" ] = value ;
				ToAddress() ;
			}
		}

		[ ManagedField() ]
		public string PrivateDomain
		{
			get { return (string)_data[ "PrivateDomain" ] ; }
			set {
				_data[ "PrivateDomain" ] = value ;
				ToAddress() ;
			}
		}

		[ ManagedField() ]
		public string Organisation
		{
			get { return (string)_data[ "Organisation" ] ; }
			set {
				_data[ "Organisation" ] = value ;
				ToAddress() ;
			}
		}

		[ ManagedField() ]
		public string OrganisationUnit1
		{
			get { return (string)_data[ "OrganisationUnit1" ] ; }
			set {
				_data[ "OrganisationUnit1" ] = value ;
				ToAddress() ;
			}
		}

		[ ManagedField() ]
		public string Surname
		{
			get { return (string)_data[ "Surname" ] ; }
			set {
				_data[ "Surname" ] = value ;
				ToAddress() ;
			}
		}

		[ ManagedField() ]
		public string CommonName
		{
			get { return (string)_data[ "CommonName" ] ; }
			set {
				_data[ "CommonName" ] = value ;
				ToAddress() ;
			}
		}

		[ ManagedField() ]
		public string GivenName
		{
			get { return (string)_data[ "GivenName" ] ; }
			set {
				_data[ "GivenName" ] = value ;
				ToAddress() ;
			}
		}

		[ ManagedField() ]
		public string DDAType
		{
			get { return (string)_data[ "DDAType" ] ; }
			set {
				_data[ "DDAType" ] = value ;
				ToAddress() ;
			}
		}

		[ ManagedField() ]
		public string DDAValue
		{
			get { return (string)_data[ "DDAValue" ] ; }
			set {
				_data[ "DDAValue" ] = value ;
				ToAddress() ;
			}
		}

	}
}
