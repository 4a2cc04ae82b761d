namespace ixneVio.BaseLib
{
	/// <summary>
	/// Classes that implement the ILazySerialize interface will have the 
	/// OnDeserialize method called to get around the master/child element
	/// deserialization problem.
	/// </summary>
	public interface ILazySerialize
	{
		/// <summary>
		/// Called once the graph is loaded, so that a child can link to its master object.
		/// </summary>
		void OnDeserialized();
	}
}
