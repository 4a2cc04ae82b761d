/*
 * Lists the node's trading partners as 'TNr - Name' entries for partner-number properties. The
 * partner lookups that read these properties cut the text at the first space or hyphen, so
 * choosing an entry yields the bare number.
 */
using System.Collections.Specialized;
using System.ComponentModel;

using Quavito.Eva.Core;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib
{
	public class PartnerTNrTypeConverter : StringConverter
	{
		public PartnerTNrTypeConverter(){}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context){
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context){
			return false;
		}

		/// <summary>
		/// Entries keep the node's order without sorting; null is returned when the edited object
		/// is not a WorkflowBox.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			WorkflowBox box = context.Instance as WorkflowBox;
			if (box == null)
				return null;

			StringCollection partners = new StringCollection();
			using (box.Job.LocalApp.ReadTransaction())
			{
				foreach (Partner p in box.Job.JobDef.Node.TradingPartners)
					partners.Add(p.TNr + " - " + p.Name);
			}

			return new StandardValuesCollection(partners);
		}
	}
}
