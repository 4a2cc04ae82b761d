using System;
using System.Collections;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core.Persistence.Caching
{
	/// <summary>Use it to cache your objects</summary>
	public interface IUserCache: IDisposable
	{
		/// <summary>Adds an instance to the cache as a temporary object (type insert). This way it's impossible that the cache will be queried</summary>
		void Add(object instance);

		/// <summary>Adds an instances to the cache as a temporary object (type insert). This way it's impossible that the cache will be queried</summary>
		void Add(IEnumerable instances);
        
		///<summary>Removes the instance from the cache</summary>
		void Remove(object instance);

		///<summary>Removes the instances from the cache</summary>
		void Remove(IEnumerable instances);

		///<summary>Clears the cache</summary>
		void Clear();
	}
}
