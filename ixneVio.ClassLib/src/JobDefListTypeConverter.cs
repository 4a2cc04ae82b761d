/*
 * Fills a dropdown with the names of job definitions reachable from the node of the edited
 * WorkflowBox's job. The names are deduplicated and sorted. The list is not exclusive, so a name
 * not in it can still be typed. Returns null when the edited object is not a WorkflowBox.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;

using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib.Jobs;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Summary description for CollectionHelpers.
	/// </summary>
	public class JobDefListTypeConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}
		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
		{
			WorkflowBox  job =  context.Instance as WorkflowBox;
			if(job == null)
				return null;
			StringCollection jdNames = new StringCollection();
			// The jobs are enumerated inside a read transaction on the job's local app.
			using(job.Job.LocalApp.ReadTransaction())
			{
				foreach(JobDef jd in job.Job.JobDef.Node.AccessableJobs)
				{
					if(! jdNames.Contains(jd.Name))
						jdNames.Add(jd.Name);
				}
			}
			ArrayList sortArray = new ArrayList(jdNames);
			sortArray.Sort(  new ArrayListStringComparer() );
			return new StandardValuesCollection(sortArray);
		}
	}
}
