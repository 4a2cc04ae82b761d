/*
 * Address value for an interchange party. RepositoryTypeAnalyzer fills only Uri, so Name stays
 * null and Type stays AddressType.None.
 */
using System;
using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Summary description for SimpleInterchangeAddress.
	/// </summary>
	public class SimpleInterchangeAddress : IInterchangeAddress
	{
		private string _uri;
		private string _name;
		private AddressType _addressType = AddressType.None;

        
		public SimpleInterchangeAddress()
		{
		}


		public string Uri
		{
			get { return _uri; }
			set{ _uri = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public AddressType Type
		{
			get { return _addressType; }
			set { _addressType = value; }
		}


		/// <summary>
		/// Options is not stored: the getter always returns null and assigned values are discarded.
		/// </summary>
		public string Options
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
	}
}
