namespace Quavito.Eva.Core.Persistence.Criterions
{
	/// <summary>
	/// Comparison for string criteria.
	/// </summary>
	public enum StringCriterionType
	{
        /// <summary>The "Like" operator doesn't exists in SQL92.</summary>
        Like,
		IsIn,
		Invalid
	}
}
