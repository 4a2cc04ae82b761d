/*
 * Represents one EDIFACT interchange, created by EdifactEntityAnalyzer for each UNB segment, and
 * reads sender, recipient and reference from the UNB elements.
 */
using ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Summary description for EdifactInterchange.
	/// </summary>
	public class EdifactInterchange : IEntityInterchange
	{
		public EdiSegment UNB;
		public EdiSegment UNZ;

		private EdiInterchangeAddress _sender;
		private EdiInterchangeAddress _recipient;

		private int _offset;

		public EdifactInterchange(EdiSegment unb, int offset)
		{
			this.UNB = unb;
			this._offset = offset;
		}

		#region IEntityInterchange Member
		public IInterchangeAddress Sender
		{
			get {
				// Component 0 of element 1 is the address, 1 the type code and 2 the route; the
				// recipient uses element 2 the same way. Each address is built on first access and
				// then reused.
				if(this._sender == null)
					this._sender = new EdiInterchangeAddress(UNB[1,0],
						this.UNB[1,1],
						this.UNB[1,2]);
				return this._sender;
			}
		}

		public IInterchangeAddress Recipient
		{
			get {
				if(this._recipient == null)
					this._recipient = new EdiInterchangeAddress(this.UNB[2,0], 
						this.UNB[2,1],
						this.UNB[2,2]);
				return this._recipient;
			}
		}
		public string Reference
		{
			// Element 4 of UNB holds the interchange reference.
			get { return this.UNB[4,0];}
		}
		public string RawContent
		{
			get { return null; }
		}
		public string NodeTag
		{
			get	{ return "UNB"; }
		}
		public EntityNodeType NodeType
		{
			get { return EntityNodeType.Interchange;}
		}
		public int Offset
		{
			get	{ return this._offset; }
		}
		#endregion
	}
}
