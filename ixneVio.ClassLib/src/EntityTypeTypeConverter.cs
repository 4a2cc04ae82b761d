/*
 * Supplies the property grid with a sorted drop-down of the entity type names accessible from the
 * job's node. Because the list is not exclusive, free text can still be entered.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

using Quavito.Eva.Core;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib
{
	public class EntityTypeTypeConverter : StringConverter
	{
		public EntityTypeTypeConverter(){}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context){
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context){
			return false;
		}

		/// <summary>
		/// Returns null, and so no list, when the edited object is not a WorkflowBox. Names are
		/// read inside a read transaction and sorted with ArrayListStringComparer.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			WorkflowBox box = context.Instance as WorkflowBox;
			if (box == null)
				return null;

			StringCollection names = new StringCollection();
			using (box.Job.LocalApp.ReadTransaction())
			{
				foreach (EntityType et in box.Job.JobDef.Node.GetAccessableTypes())
					names.Add(et.Name);
			}

			ArrayList sorted = new ArrayList(names);
			sorted.Sort(new ArrayListStringComparer());
			return new StandardValuesCollection(sorted);
		}
	}
}
