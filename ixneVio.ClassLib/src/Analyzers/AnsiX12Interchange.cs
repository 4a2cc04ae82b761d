/*
 * Represents one ANSI X12 interchange, built by AnsiX12EntityAnalyzer when it reads an ISA
 * segment, and takes sender, recipient and reference from that ISA segment's elements. The address
 * objects are created on first access and then cached.
 */
using ixneVio.BaseLib.AnsiX12;
using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Summary description for AnsiX12Interchange.
	/// </summary>
	public class AnsiX12Interchange : IEntityInterchange
	{
		public AnsiX12Segment ISA;
		public AnsiX12Segment IEA;

		private AnsiX12InterchangeAddress _sender;
		private AnsiX12InterchangeAddress _recipient;

		private int _offset;

		public AnsiX12Interchange(AnsiX12Segment isa, int offset)
		{
			this.ISA = isa;
			this._offset = offset;
		}

		#region IEntityInterchange Member
		public IInterchangeAddress Sender
		{
			get {
				// Built once, from ISA element 5 as the address and element 4 as its type, so
				// later calls return the same object.
				if(this._sender == null)
					this._sender = new AnsiX12InterchangeAddress(this.ISA[5,0],
						this.ISA[4,0]);
				return this._sender;
			}
		}

		public IInterchangeAddress Recipient
		{
			get {
				if(this._recipient == null)
					this._recipient = new AnsiX12InterchangeAddress(this.ISA[7,0], 
						this.ISA[6,0]);
				return this._recipient;
			}
		}
		public string Reference
		{
			get { return this.ISA[12,0];}
		}
		public string RawContent
		{
			get { return null; }
		}
		public string NodeTag
		{
			get	{ return "ISA"; }
		}
		public EntityNodeType NodeType
		{
			get { return EntityNodeType.Interchange;}
		}
		public int Offset
		{
			get { return this._offset; }
		}
		#endregion
	}
}
