using System.Collections;
using System.ComponentModel;
using Quavito.Eva.Core;
using Quavito.Eva.Gui.XtraAdapters.Search;

namespace Quavito.Eva.Gui.XtraAdapters.Controls
{
	/// <summary>
	/// The popup of the full search: the persistent fields of the searched class, each of which
	/// can be taken into or out of the search.
	/// </summary>
	[ToolboxItem(false)]
	public class FullSearchPopupControl : QuickSearchPopupControl
	{
		public FullSearchPopupControl(IMetaClass targetClass) : base(GetLookupFields(targetClass))
		{
		}

		private static LookupField[] GetLookupFields(IMetaClass targetClass)
		{
			ArrayList fields = new ArrayList();
			if (targetClass != null)
			{
				foreach (IMetaField metaField in targetClass.MetaFields)
				{
					if (metaField.IsPersistent && !metaField.IsRelationship)
					{
						fields.Add(new LookupField(metaField));
					}
				}
			}
			return (LookupField[])fields.ToArray(typeof(LookupField));
		}
	}
}
