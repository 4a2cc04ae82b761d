#pragma warning disable CA2201

namespace nsoftware.core
{
	// Intermediate class storing instructions for each test
	internal class ipe67j
	{
		// transmission
		public string a;
		public string b;
		public string c;
		public string d;
		public string e;
		public bool f = false;
		public bool g = false;
		public bool h = false;
		public bool i = false;
		public string j;
		public string k;
		public bool l = false;
		public bool m = false;
		public bool n = false;
		public bool o = false;
		public string p;
		public string q;
		/// <summary>
		/// SHA-1 digest of the payload file, filled in by the parser when the instruction file is
		/// read.
		/// </summary>
		public byte[] r = null;
		public ipe67er s = null;
		public ipe67er t = null;
		public ipe67a9 u = null;
		public ipe67a9 v = null;
		public ipe67cg w = null;
		/// <summary>
		/// Both this flag and the next may be true when the partner is named as both originator and
		/// recipient.
		/// </summary>
		public bool x = false; // Target system is originator
		public bool y = false; // Target system is recipient
		public ipe67j()
		{
		}

	}
}
