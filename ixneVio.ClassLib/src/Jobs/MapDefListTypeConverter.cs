/*
 * Offers the property grid a sorted, non-exclusive list of names of the mappings accessible from
 * the job's node; EntityTransformer uses it for MappingName.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

using Quavito.Eva.Core;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Jobs
{
	public class MapDefListTypeConverter : StringConverter
	{
		public MapDefListTypeConverter(){}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context){
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context){
			return false;
		}

		/// <summary>
		/// Returns null, and so no list, when the edited object is not a WorkflowBox. Names are
		/// collected in a read transaction and sorted with ArrayListStringComparer, and free text
		/// is still allowed.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			WorkflowBox box = context.Instance as WorkflowBox;
			if (box == null)
				return null;

			StringCollection names = new StringCollection();
			using (box.Job.LocalApp.ReadTransaction())
			{
				foreach (MapDef md in box.Job.JobDef.Node.GetAccessibleMappings())
					names.Add(md.Name);
			}

			ArrayList sorted = new ArrayList(names);
			sorted.Sort(new ArrayListStringComparer());
			return new StandardValuesCollection(sorted);
		}
	}
}
