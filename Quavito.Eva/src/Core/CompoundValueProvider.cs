/*
 * Fans one parameter out to an ordered list of value providers. GetValue and GetRawValue return an
 * object[] with one slot per provider, in Add order. With no providers they return an empty array.
 */
using System;
using System.Collections;

namespace Quavito.Eva.Core
{
	public sealed class CompoundValueProvider : IValueProvider
	{
        private ArrayList _providers;

		public CompoundValueProvider()
		{
            _providers = new ArrayList();
        }

		public object GetValue(object parameter)
		{
			if (parameter == null)
			{
				throw new ArgumentNullException("parameter");
			}

            // The slot index equals the provider's position. For example, with providers A then B,
            // values[0] comes from A and values[1] from B.
            object[] values = new object[_providers.Count];
            for (int idx = 0; idx < _providers.Count; idx++)
            {
                IValueProvider provider = (IValueProvider) _providers[idx];
                object value = provider.GetValue(parameter);
                values[idx] = value;
            }
            return values;
        }

		public object GetRawValue(object parameter)
		{
			if (parameter == null)
			{
				throw new ArgumentNullException("parameter");
			}

            object[] values = new object[_providers.Count];
            for (int idx = 0; idx < _providers.Count; idx++)
            {
                IValueProvider provider = (IValueProvider) _providers[idx];
                object value = provider.GetRawValue(parameter);
                values[idx] = value;
            }
            return values;
		}

		public void Add(IValueProvider provider)
		{
			if (provider == null)
			{
				throw new ArgumentNullException("provider");
            }

			// Duplicates are allowed, so the same provider added twice fills two slots.
			_providers.Add(provider);
        }

		public void Remove(IValueProvider provider)
		{
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            // Removes only the first occurrence and ignores a provider that is not in the list.
            _providers.Remove(provider);
		}
	}
}
