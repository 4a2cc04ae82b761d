using System;

namespace ixneVio.Api.TextWeave.Segments
{
	/// <summary>
	/// Interchange record of a TexWeave XML document, filled by XMLTexWeaveContainerizer from the
	/// interchange when the first document is written. The message types derive the simple, full
	/// and mixed variants from it.
	/// </summary>
	public class TexWeaveINTERCHANGE : MapObjectItem
	{
		public string SenderGLN;
		public string RecipientGLN;
		public string InterchangeID;
		public string InterchangeTimeStamp;
		public string InterchangeTA;
		public TexWeaveNumber NumberOfDocuments = new TexWeaveNumber();
		public string DocumentType;
	}

	/// <summary>
	/// A count held as a record with its value.
	/// </summary>
	public class TexWeaveNumber : MapObjectItem
	{
		public int Value;
	}

	public class TexWeaveSimpleINTERCHANGE : TexWeaveINTERCHANGE
	{
	}

	public class TexWeaveFullINTERCHANGE : TexWeaveINTERCHANGE
	{
	}

	public class TexWeaveMixedINTERCHANGE : TexWeaveINTERCHANGE
	{
	}
}
