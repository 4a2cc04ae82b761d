/*
 * Exposes an ediBoxInhouse interchange built from the shared address record that
 * ediBoxInhouseEntityAnalyzer fills from keys 0002, 0004 and 0006. Sender and recipient wrap the
 * stored strings in ediBoxInhouseInterchangeAddress objects created on first access.
 */
using ixneVio.Api;
using ixneVio.BaseLib.AnsiX12;

namespace ixneVio.ClassLib.Analyzers
{
    /// <summary>
    /// Summary description for ediBoxInhouseInterchange.
    /// </summary>
    public class ediBoxInhouseInterchange : IEntityInterchange
    {
        public ediBoxInhouseAddress InterchangeAddress;

        private ediBoxInhouseInterchangeAddress _sender;
        private ediBoxInhouseInterchangeAddress _recipient;

        private int _offset;

        public ediBoxInhouseInterchange(ediBoxInhouseAddress address, int offset)
        {
            this.InterchangeAddress = address;
            this._offset = offset;
        }

        #region IEntityInterchange Member
        public IInterchangeAddress Sender
        {
            get
            {
                // The address string is copied into the cached object at first access, so later
                // changes to the shared record do not reach it.
                if (this._sender == null)
                    this._sender = new ediBoxInhouseInterchangeAddress(
                        this.InterchangeAddress.Sender);
                return this._sender;
            }
        }

        public IInterchangeAddress Recipient
        {
            get
            {
                if (this._recipient == null)
                    this._recipient = new ediBoxInhouseInterchangeAddress(
                        this.InterchangeAddress.Receipient);
                return this._recipient;
            }
        }
        public string Reference
        {
            // Read from the shared record on every call, so unlike Sender and Recipient it follows
            // later updates.
            get { return this.InterchangeAddress.SenderReference; }
        }
        public string RawContent
        {
            get { return null; }
        }
        public string NodeTag
        {
            // Same tag as the document, since the 0001 line starts both.
            get { return "0001"; }
        }
        public EntityNodeType NodeType
        {
            get { return EntityNodeType.Interchange; }
        }
        public int Offset
        {
            get { return this._offset; }
        }
        #endregion
    }
}
