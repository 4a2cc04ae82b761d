namespace ixneVio.Api
{
	/// <summary>
	/// Base of records and composites. It has no public members, because the readers and writers
	/// take the element index from the order of the public members of the derived class.
	/// </summary>
	public class MapObjectItem : IMapObjectItem
	{
	}

	/// <summary>
	/// Base of EDIFACT segments such as UNH, UNT or UNB.
	/// </summary>
	public class EdifactSegment : MapObjectItem
	{
	}

	/// <summary>
	/// Base of a document root; MetaTypeGenerator derives generated roots from it.
	/// </summary>
	public class MapObjectRoot : IMapObjectRoot, IMapObjectItem
	{
	}
}
