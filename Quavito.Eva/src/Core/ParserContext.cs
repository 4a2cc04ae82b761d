/*
 * Holds the state for one parse: the non-null root object, the format type, a case-sensitivity
 * flag that defaults to off, and the set of partial matches.
 */
using System;
using Quavito.Collections;

namespace Quavito.Eva.Core
{

	/// <summary>
	/// Represents a context of a parsing process used by a Parser.
	/// </summary>
	public sealed class ParserContext
	{
		#region Constructors
		public ParserContext(object root, FormatType formatType) {
			if(root==null)
				throw new ArgumentNullException("root");
			_formatType=formatType;
			_root=root;
		}
		#endregion

		public object Root {
			get { return _root; }
		}
		public FormatType FormatType {
			get { return _formatType; }
		}
		public IReadSet PartialMatches {
			get { return _partials; }
		}
		/// <summary>
		/// Rejecting null keeps PartialMatches non-null, since it starts as an empty ReadSet.
		/// </summary>
		internal void SetPartialMatches (IReadSet partials) {
			if(partials==null)
				throw new ArgumentNullException("partials");
			_partials=partials;
		}

		public bool CaseSensitive {
			get { return _caseSensitive; }
			set { _caseSensitive=value; }
		}

		#region Private Members
		private IReadSet _partials=new ReadSet ();
		private bool _caseSensitive=false;
		private readonly FormatType _formatType;
		private readonly object _root;
		#endregion
	}
}
