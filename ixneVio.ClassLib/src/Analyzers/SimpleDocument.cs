/*
 * Mutable document entity returned by RepositoryTypeAnalyzer, holding where the document starts in
 * the input and values taken from its frame. Each property is a plain get/set over a field, except
 * NodeType, which is fixed to Document.
 */
using System;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Summary description for SimpleDocument.
	/// </summary>
	public class SimpleDocument : ixneVio.Api.IEntityDocument
	{
        #region Fields

        /// <summary>
        /// Left at DateTime's default value when no DateTime frame value was found.
        /// </summary>
        private DateTime _docDate;
		private string _docNumber;
		private string _docType;
		private string _reference;
		/// <summary>
		/// Not assigned by RepositoryTypeAnalyzer.
		/// </summary>
		private string _docSubType;
		private string _typeName;
		
		private string _nodeTag;

		/// <summary>
		/// Element offset, narrowed from the reader's offset by an int cast.
		/// </summary>
		private int _offset;

        #endregion


        public SimpleDocument()
		{
		}


		public DateTime DocDate
		{
			get { return _docDate; }
			set { _docDate = value; }
		}


		public string DocNumber
		{
			get { return _docNumber; }
			set { _docNumber = value; }
		}


		public string DocSubType
		{
			get { return _docSubType; }
			set { _docSubType = value; }
		}


		public string Reference
		{
			get { return _reference; }
			set { _reference = value; }
		}


		public string DocType
		{
			get { return _docType; }
			set { _docType = value; }
		}

		public string TypeName
		{
			get { return _typeName; }
			set { _typeName = value; }
		}

		public string NodeTag
		{
			get { return _nodeTag; }
			set { _nodeTag = value; }
		}
		

		public ixneVio.Api.EntityNodeType NodeType
		{
			get{ return ixneVio.Api.EntityNodeType.Document; }
		}

		public int Offset
		{
			get { return _offset; }
			set { _offset = value; }
		}
	}
}
