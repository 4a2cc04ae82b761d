/*
 * Builds one key value from one or more value providers. With a single provider, its value passes
 * through unchanged. From the second Add on, the providers are grouped in a CompoundValueProvider,
 * and the object[] it returns is joined into a string with "|" between parts. For example, parts
 * {42, null, "A"} become "42||A": a null part adds no text but keeps its separator. With no
 * provider added, both getters return null.
 */
using System;
using System.Text;

namespace Quavito.Eva.Core
{
	public sealed class CompoundKeyValueProvider : IValueProvider
	{
		private CompoundValueProvider _compoundProvider;
		private IValueProvider _provider;

		public CompoundKeyValueProvider()
		{
		}

		public object GetValue(object parameter)
		{
			if (parameter == null)
			{
				throw new ArgumentNullException("parameter");
			}

			object value = null;

			if (_provider != null)
			{
				// A non-null _compoundProvider means _provider is that compound and returns an
				// object[] with one entry per added provider.
				if (_compoundProvider == null)
				{
					value = _provider.GetValue(parameter);
				}
				else
				{
					object[] values = (object[])_provider.GetValue(parameter);

					// The capacity is a guess of 12 characters per part; the StringBuilder grows
					// if the key is longer.
					StringBuilder result = new StringBuilder(values.Length * 12);
					for (int i = 0; i < values.Length; i++)
					{
						if (i > 0)
						{
							result.Append("|");
						}

						object val = values[i];
						if (val != null)
						{
							result.Append(val.ToString());
						}
					}

					value = result.ToString();
				}
			}

			return value;
		}

		public object GetRawValue(object parameter)
		{
			if (parameter == null)
			{
				throw new ArgumentNullException("parameter");
			}

			object value = null;

			if (_provider != null)
			{
				if (_compoundProvider == null)
				{
					value = _provider.GetRawValue(parameter);
				}
				else
				{
					// Same joining as in GetValue, but built from each provider's raw value.
					object[] values = (object[])_provider.GetRawValue(parameter);

					StringBuilder result = new StringBuilder(values.Length * 12);
					for (int i = 0; i < values.Length; i++)
					{
						if (i > 0)
						{
							result.Append("|");
						}

						object val = values[i];
						if (val != null)
						{
							result.Append(val.ToString());
						}
					}

					value = result.ToString();
				}
			}

			return value;
		}

		public void Add(IValueProvider provider)
		{
			if (provider == null)
			{
				throw new ArgumentNullException("provider");
			}

			if (_provider == null)
			{
				_provider = provider;
			}
			else
			{
				// On the second Add, the first provider is moved into the compound ahead of the
				// new one, so parts keep the order in which providers were added.
				if (_compoundProvider == null)
				{
					_compoundProvider = new CompoundValueProvider();
					_compoundProvider.Add(_provider);
					_provider = _compoundProvider;
				}

				_compoundProvider.Add(provider);
			}
		}
	}
}
