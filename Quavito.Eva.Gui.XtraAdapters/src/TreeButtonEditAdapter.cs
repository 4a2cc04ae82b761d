using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

using Quavito.Eva;
using Quavito.Eva.Core;

using Quavito.Eva.Gui.XtraAdapters.Forms;
using Quavito.Collections;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// An adapter for a <see cref="DevExpress.XtraEditors.ButtonEdit"/>.
	/// </summary>
	/// <remarks>
	/// 	<para><i>Inherited Class: <see href="AdapterBase.xml" path="/Type/Docs/*" /></i></para>
	/// </remarks>
	public class TreeButtonEditAdapter : ButtonEditAdapter
	{
		#region constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public TreeButtonEditAdapter()
			: base(typeof(ValueSetTree))
		{}
		#endregion	
	}
}
