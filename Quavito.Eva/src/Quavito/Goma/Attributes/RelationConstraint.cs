namespace Quavito.Goma.Attributes
{
	/// <summary>
	/// "Cascade": Normal operation, alle 1:n-Löschungen werden als kaskadierende Löschung ausgelegt. Im physischen Datenbankschema werden auch On-Delete-Cascade-
	/// Klauseln angelegt. 
	/// "Ignore": Die Löschung wird in Bezug auf diese Klausel nicht bearbeitet. Im Datenbanksystem können (müssen) die Restriktionen über diese Klausel dann auf 
	/// Präsentationsebene behandelt werden.
	/// "Restricted": In Bezug auf diese Klausel finden keine kaskadierenden Löschungen im Datenbanksystem statt. Ein Löschversuch führt zu einer Fehlermeldung.
	/// </summary>
	public enum RelationConstraint
	{
		/// <summary>
		/// Delete behaviour across a relation; DbCascade cascades in the database, ClientCascade in
		/// the application, Restricted blocks deletion.
		/// </summary>
		DefaultCascade,

		DbCascade,

		ClientCascade,

		Ignore,

		Restricted,

		NotDefined
	}
}
