/*
 * Mutable interchange entity, either physical or derived from changes in sender, recipient and
 * reference, that RepositoryTypeAnalyzer emits before the first document of each interchange.
 * NodeType is fixed to Interchange.
 */
using ixneVio.Api;


namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Summary description for SimpleInterchange.
	/// </summary>
	public class SimpleInterchange : IEntityInterchange
	{
		private string _nodeTag;
		private string _reference;
		/// <summary>
		/// Not assigned by RepositoryTypeAnalyzer.
		/// </summary>
		private string _rawContent;

		/// <summary>
		/// Null until assigned. The analyzer compares Sender.Uri and Recipient.Uri, and it sets
		/// both on every interchange it emits.
		/// </summary>
		private IInterchangeAddress _sender;
		private IInterchangeAddress _recipient;

		private int _offset;

        
		public SimpleInterchange()
		{
		}


		public IInterchangeAddress Sender
		{
			get { return _sender; }
			set { _sender = value; }
		}

		public IInterchangeAddress Recipient
		{
			get { return _recipient; }
			set { _recipient = value; }
		}

		public string Reference
		{
			get { return _reference; }
			set { _reference = value; }
		}


		public string RawContent
		{
			get { return _rawContent; }
			set { _rawContent = value; }
		}

		public string NodeTag
		{
			get { return _nodeTag; }
			set { _nodeTag = value; }
		}

		public EntityNodeType NodeType
		{
			get { return EntityNodeType.Interchange; }
		}

		public int Offset
		{
			get { return _offset; }
			set { _offset = value; }
		}
	}
}
