namespace ixneVio.Api
{
	/// <summary>
	/// Base of records and composites. It has no public members, because the readers and writers
	/// take the element index from the order of the public members of the derived class.
	/// </summary>
	public class MapObjectItem : IMapObjectItem
	{
		/// <summary>
		/// The values of the public fields in member order, each followed by '+', so that two
		/// items give the same text only when their values are equal (an interchange record is a
		/// container key).
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (System.Reflection.FieldInfo fi in GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
				sb.Append(fi.GetValue(this)).Append('+');
			return sb.ToString();
		}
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
