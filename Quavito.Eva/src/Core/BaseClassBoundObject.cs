using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Abstract class-bound object provides effective implementation of class-bound object capabilities.
	/// <see cref="Quavito.Eva.Core.Application">Application</see>
	/// </summary>
	public abstract class BaseClassBoundObject : BaseApplicationBoundObject, IClassBoundObject
	{
		private readonly IMetaClass _metaClass;

		/// <summary>
		/// Creates new class-bound object.
		/// </summary>
		/// <param name="metaClass">Meta class</param>
		protected BaseClassBoundObject(IMetaClass metaClass) : base(metaClass.Application)
		{
			if (metaClass == null)
				throw new ArgumentNullException("metaClass");

			_metaClass = metaClass;
		}

		/// <summary>Associated meta class</summary>
		public IMetaClass MetaClass
		{
			get { return _metaClass; }
		}
	}
}
