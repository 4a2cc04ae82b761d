/*
 * Lists the ways query elements are combined: and, or, not, bracketing, and a null operator. The
 * values are numbered from zero, with Null as 0.
 */
namespace Quavito.Eva.Core.Persistence.Criterions
{
	public enum OperatorType
	{
        /// <summary>Null</summary>
        Null,
        /// <summary>And</summary>
        And,
        /// <summary>Brace</summary>
        Brace,
        /// <summary>Not</summary>
        Not,
        /// <summary>Or</summary>
        Or
	}
}
