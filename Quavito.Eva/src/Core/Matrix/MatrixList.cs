/*
 * Builds a bindable list of a matrix set's elements. Its columns add, to the element class's own
 * properties, values read through indexers on the element type that are keyed by each configured
 * extension object. For each extension, InternalCreatePropertyDescriptors uses GetIndexer and
 * GetIndexerType to pick between a single value column and, via CreateExtensionDescriptors, one
 * column per visible field of the indexed class, with one of those columns marked master.
 */
namespace Quavito.Eva.Core.Matrix
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Reflection;


	public class MatrixList : BindingList
	{
		private readonly MatrixInfo _matrixInfo;
		private enum IndexerType {None, Simple, Extended};

		public MatrixList(IMatrixSet matrixSet, string visibilityContext)
			: base(matrixSet.MatrixInfo.ElementClass, visibilityContext)
		{
			if (matrixSet == null)
			{
				throw new ArgumentNullException("matrixSet");
			}
			_matrixInfo = matrixSet.MatrixInfo;
			AddRange(matrixSet);
		}

		#region BindingList Implementation Methods

		/// <summary>
		/// Extension order sets column order, and an extension with no matching indexer or no known
		/// meta class stops the whole build instead of being skipped.
		/// </summary>
		protected override PropertyDescriptorCollection InternalCreatePropertyDescriptors()
		{
			ArrayList descriptors = new ArrayList(base.InternalCreatePropertyDescriptors());

			using (this.Application.ReadTransaction()) 
			{
				foreach (object extension in this.MatrixInfo.Extensions) 
				{
					IMetaClass extensionClass;

					if (extension == null)
					{
						throw new ArgumentNullException("IMatrixInfo.Extensions", "Extensions must be non null managed class values.");
					}

					extensionClass = this.Application[extension.GetType()];

					if (extensionClass == null)
					{
						throw new ArgumentException("IMatrixInfo.Extensions", "Extensions must be non null managed class values.");
					}

					// The extension's display text is the full name of a simple column and the
					// prefix of extended ones, e.g. "X.A".
					string baseName = extensionClass.Formatter.Format(FormatType.Display, extension);
					PropertyInfo indexer = GetIndexer(ElementClass.Type, extensionClass.Type);

					switch (GetIndexerType(indexer)) 
					{
						case IndexerType.Simple:
							descriptors.Add(new IndexedValueDescriptor(this.Application, ElementClass.Type, indexer, baseName, extension));
							break;
						case IndexerType.Extended:
							descriptors.AddRange(CreateExtensionDescriptors(ElementClass.Type, indexer, baseName, extension));
							break;
						case IndexerType.None:
							throw new InvalidOperationException("Could not find indexer for supplied extension of type '" + extensionClass.Name + "'. This is required");
					}
				}
			}

			return new PropertyDescriptorCollection((PropertyDescriptor[]) descriptors.ToArray(typeof(PropertyDescriptor)));
		}
		#endregion

		private PropertyInfo GetIndexer(Type componentType, Type indexerArgType)
		{
			// C# indexers show up in reflection as a property named Item. The parameter type must
			// match exactly, and null comes back when no indexer does.
			return componentType.GetProperty("Item", new Type[] {indexerArgType});
		}

		private IndexerType GetIndexerType(PropertyInfo indexer)
		{
			IndexerType type = IndexerType.None;

			if (indexer != null) 
			{
				// Value types and strings are shown as one cell, while any other return type is an
				// object whose fields become separate columns.
				if (indexer.PropertyType.IsValueType || indexer.PropertyType == typeof(string))
				{
					type = IndexerType.Simple;
				}
				else 
				{
					type = IndexerType.Extended;
				}
			}

			return type;
		}
		private PropertyDescriptor[] CreateExtensionDescriptors(Type componentType, PropertyInfo indexer, string baseName, object extension) 
		{
			ArrayList descriptors = new ArrayList();
			// The meta class comes from the mapping for the indexer's parameter type, or from the
			// indexer's return type when there is no mapping.
			Type metaClassType = this.MatrixInfo.GetTypeMapping(indexer.GetIndexParameters()[0].ParameterType);

			if (metaClassType == null) 
			{
				metaClassType = indexer.PropertyType;
			}

			IMetaClass metaClass = this.Application[metaClassType];

			if (metaClass == null) 
			{
				throw new ArgumentException("indexer", "Indexer of type '" + indexer.GetIndexParameters()[0].Name + "' must return managed class type. This is mandatory.");
			}

			ExtendedValueDescriptor master = null;

			foreach (IMetaField field in metaClass.MetaFields.GetValueFieldsByVisibility(this.VisibilityContext))
			{
				string fieldName = baseName + "." + field.Name;
				ExtendedValueDescriptor descriptor = new ExtendedValueDescriptor(this.Application, componentType, indexer, fieldName, extension, field);

				if (this.MatrixInfo.Master == field.Name) 
				{
					master = descriptor;
					master.Master = true;
				}

				descriptors.Add(descriptor);
			}

			// Without a field named by MatrixInfo.Master, the first visible field becomes master.
			// For example, fields A, B and C with Master "B" give X.A, X.B and X.C, with X.B as
			// master and A and C attached as its details. With no visible fields the array is
			// empty.
			if (master == null && descriptors.Count > 0) 
			{
				master = (ExtendedValueDescriptor) descriptors[0];
				master.Master = true;
			}

			foreach (IPropertyDescriptorInfo peer in descriptors) 
			{
				if (master != peer)
				{
					master.AttachDetailDescriptorInfo(peer);
				}
			}

			return (PropertyDescriptor[]) descriptors.ToArray(typeof(PropertyDescriptor));
		}

		public MatrixInfo MatrixInfo
		{
			get { return _matrixInfo; }
		}
	}
}
