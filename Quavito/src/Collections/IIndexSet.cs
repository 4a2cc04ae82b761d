/*
 * Declares a keyed collection of values that can be enumerated, read by key, and searched, filled
 * or emptied by key or by value, with CalculateKey mapping a value to a key.
 */
using System.Collections;
using System.Resources;

namespace Quavito.Collections {
	/// <summary>
	/// Implements a simple variant of a Symboltable
	/// </summary>
	public interface IIndexSet : IEnumerable {
		ICollection Keys {
			get;
		}
		ICollection Values {
			get;
		}
		object this[object key] {
			get;
		}

		bool ContainsValue(object value);
		bool ContainsKey( object key );
		object AddValue(object key, object value);
		object AddValue(object value);
		void AddValues(System.Collections.IEnumerable values);
		void RemoveValue(object value);
		void RemoveKey(object key);
		object CalculateKey( object value );
	}
}
