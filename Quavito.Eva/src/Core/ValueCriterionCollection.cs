/*
 * Keeps the component criteria in an ArrayList in attach order and exposes them by index, count
 * and enumeration; the Application is only stored for callers to read.
 */
using System.Collections;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// The component criteria of a composite criterion, in the order they were attached.
	/// </summary>
	public class ValueCriterionCollection : IValueCriterionCollection
	{
		private readonly ArrayList _criterions = new ArrayList();
		private readonly Application _application;

		public ValueCriterionCollection(Application application)
		{
			_application = application;
		}

		public Application Application
		{
			get { return _application; }
		}

		public IValueCriterion this[int index]
		{
			get { return (IValueCriterion) _criterions[index]; }
		}

		public int Count
		{
			get { return _criterions.Count; }
		}

		/// <summary>
		/// Returns the new entry's position, so the first attach gives 0; attaching the same
		/// criterion twice keeps two entries.
		/// </summary>
		public int Attach(IValueCriterion criterion)
		{
			return _criterions.Add(criterion);
		}

		/// <summary>
		/// Removes only the first matching entry and does nothing when the criterion is absent.
		/// </summary>
		public void Detach(IValueCriterion criterion)
		{
			_criterions.Remove(criterion);
		}

		public IEnumerator GetEnumerator()
		{
			return _criterions.GetEnumerator();
		}
	}
}
