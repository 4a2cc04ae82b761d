using System.Windows.Forms;
using ixneVio.ClassLib.Maps;

namespace ixneVio.GuiControls.Common
{
	/// <summary>
	/// Shows the content of a map object document as a tree: one node per element, with the
	/// values of its simple items as leaves ("Name = value").
	/// </summary>
	public class MapObjectContentBrowser2 : System.Windows.Forms.UserControl
	{
		private TreeView _tvContent;
		private MapObjectDocument _document;

		public MapObjectContentBrowser2()
		{
			_tvContent = new TreeView();
			_tvContent.Dock = DockStyle.Fill;
			this.Controls.Add(_tvContent);
		}

		public MapObjectDocument Document
		{
			get { return _document; }
			set
			{
				_document = value;
				_tvContent.BeginUpdate();
				_tvContent.Nodes.Clear();
				if (_document != null && _document.Root != null)
					AddElement(_tvContent.Nodes, _document.Root);
				_tvContent.EndUpdate();
				_tvContent.ExpandAll();
			}
		}

		private void AddElement(TreeNodeCollection nodes, MapObjectElement e)
		{
			TreeNode node = nodes.Add(e.Name);
			node.Tag = e;
			if (e.MetaItem != null && e.Instance != null)
			{
				foreach (MetaItem mi in e.MetaItem.SubItems)
				{
					if (!mi.HasSubItems)
						node.Nodes.Add(mi.Name + " = " + mi.GetInstanceStringValue(e.Instance));
				}
			}
			foreach (MapObjectElement sub in e.Elements)
				AddElement(node.Nodes, sub);
		}
	}
}
