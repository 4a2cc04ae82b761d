/*
 * Lists comparison kinds for query criteria: six ordered comparisons, null and not-null checks, an
 * invalid marker, and two membership kinds. The values are numbered from zero in declaration
 * order, so reordering the members changes their numbers.
 */
namespace Quavito.Eva.Core.Persistence.Criterions
{
	public enum CriterionType
	{
        /// <summary>Equal</summary>
        Equal,
        /// <summary>NotEqual</summary>
        NotEqual,
        /// <summary>Less</summary>
        Less,
        /// <summary>Greater</summary>
        Greater,
        /// <summary>LessOrEqual</summary>
        LessOrEqual,
        /// <summary>GreaterOrEqual</summary>
        GreaterOrEqual,
        /// <summary>null</summary>
        Null,
        /// <summary>notnull</summary>
        NotNull,
        /// <summary>Invalid</summary>
        Invalid,
		/// <summary>empty</summary>
		EmptyIsIn,
		/// <summary>is in</summary>
		IsIn,
	}
}
