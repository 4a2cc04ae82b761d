/*
 * Keeps two static, process-wide tables, one for binding adapters and one for action adapters.
 * Each maps a control type to the adapter types registered for it, and subclasses fill them
 * through the protected Add methods.
 */
using System;
using System.Collections;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Registry of the adapter types for control types, filled by the adapter libraries.
	/// </summary>
	public class AdapterFactory
	{
		private static readonly Hashtable _bindingAdapters = new Hashtable();
		private static readonly Hashtable _actionAdapters = new Hashtable();

		protected void AddBindingAdapter(Type controlType, Type adapterType)
		{
			Add(_bindingAdapters, controlType, adapterType, typeof(BindingAdapter));
		}

		protected void AddActionAdapter(Type controlType, Type adapterType)
		{
			Add(_actionAdapters, controlType, adapterType, typeof(ActionAdapter));
		}

		private static void Add(Hashtable map, Type controlType, Type adapterType, Type baseType)
		{
			if (controlType == null)
			{
				throw new ArgumentNullException("controlType");
			}
			// A null adapter type or one not derived from the required base class is rejected with
			// ArgumentException.
			if (adapterType == null || !baseType.IsAssignableFrom(adapterType))
			{
				throw new ArgumentException("Adapter type must derive from " + baseType.Name + ".", "adapterType");
			}
			// The table is locked while its list is created on first use. A type already listed is
			// not added again, so the order is that of first registration.
			lock (map)
			{
				ArrayList types = (ArrayList)map[controlType];
				if (types == null)
				{
					types = new ArrayList();
					map[controlType] = types;
				}
				if (!types.Contains(adapterType))
				{
					types.Add(adapterType);
				}
			}
		}
	}
}
