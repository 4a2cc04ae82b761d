/*
 * Wraps a single ediBoxInhouse address string as an interchange address of type CustomInterchange.
 */
using System;

using ixneVio.Api;
using ixneVio.BaseLib.AnsiX12;

namespace ixneVio.ClassLib.Analyzers
{
    /// <summary>
    /// Summary description for ediBoxInhouseInterchangeAddress.
    /// </summary>
    public class ediBoxInhouseInterchangeAddress : IInterchangeAddress
    {
        /// <summary>
        /// Holds the sender or recipient value taken from a 0004 or 0002 line.
        /// </summary>
        public string Address1;

        public ediBoxInhouseInterchangeAddress(string addr1)
        {
            this.Address1 = addr1;
        }

        public string Uri
        {
            get { return GetURI(); }
            set { ParseFromURI(value); }
        }
        public string Name
        {
            get { return GetAddressTypeName(); }
            set { SetAddressTypeByName(value); }
        }
        public ixneVio.Api.AddressType Type
        {
            get { return AddressType.CustomInterchange; }
        }
        public string Options
        {
            get { return null; }
            set { }
        }

        private string GetURI()
        {
            // The URI is the stored address unchanged, with no type prefix or separators as in the
            // ANSI X12 and EDIFACT address classes.
            return Address1;
        }

        private void ParseFromURI(string value)
        {
        }

        private string GetAddressTypeName()
        {
            // Every address reports the name GLN, whatever its content.
            return "GLN";
        }

        private void SetAddressTypeByName(string val)
        {
            return;
        }
    }
}
