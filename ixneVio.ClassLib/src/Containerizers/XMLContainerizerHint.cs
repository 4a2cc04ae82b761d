/*
 * Holds the state passed between successive AppendObject calls on one stream. It keeps the count
 * of documents written, the saved position where the trailing closing tags begin, and an
 * interchange reference.
 */
namespace ixneVio.ClassLib.Containerizers
{
	/// <summary>
	/// Summary description for XMLContainerizerHint.
	/// </summary>
	public class XMLContainerizerHint : ixneVio.Api.IContainerizationHint
	{
		#region fields

		private int _numDocsWritten;
		private string _interchangeRef;
		private long _streamPositionBeforeEndDocument;

		#endregion
		
		#region Constructor

		public XMLContainerizerHint()
		{}
		#endregion
		#region properties
		public int NumDocsWritten {
			get { return _numDocsWritten; }
			set { _numDocsWritten = value;}
		}
		/// <summary>
		/// Always returns -1 and has no setter.
		/// </summary>
		public int StartDocOffset {
			get { return -1;}
		}
		
		public string InterchangeRef {
			get { return _interchangeRef; }
			set { _interchangeRef = value; }
		}
		public long StreamPositionBeforeEndDocument {
			get { return _streamPositionBeforeEndDocument; }
			set { _streamPositionBeforeEndDocument = value; }
		}
		#endregion
	}
}
