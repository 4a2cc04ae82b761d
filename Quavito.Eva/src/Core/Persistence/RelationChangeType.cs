namespace Quavito.Eva.Core.Persistence
{
	/// <summary>Describes detailed what kind of relation change will happen</summary>
	public enum RelationChangeType
	{
		/// <summary>A 1:1 or 1:n change</summary>
		ChangeReference,
			
		/// <summary>An 1:n add</summary>
		AddRelation,

		/// <summary>An 1:n remove</summary>
		RemoveRelation
	}
}
