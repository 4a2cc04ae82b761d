using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using ixneVio.ClassLib.Maps;
using ixneVio.Data;
using ixneVio.GuiControls;
using ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS;
using Xunit;
using E = ixneVio.Tests.Engine.EdifactTests;

namespace ixneVio.Tests.Client
{
	public class MapTests
	{
		[Fact]
		public void MapEditorOpensAMappingAndTheDebuggerRunsItOnASample()
		{
			Mapping m = new Mapping("ORDERS2ORDRSP");
			m.SourceObjectType = typeof(ORDERS);
			m.TargetObjectType = typeof(ORDRSP);
			MappingRule last = E.Rule("DE_1004", "@DE_1004");
			E.Fill(m.RuleSet, "/ORDERS", "/ORDRSP", E.Set("BGM", "BGM", E.Rule("DE_1225", "'29'"), last));
			ixneVio.Data.Application app = ClientServer.Form.Context.App;
			MapDef md;
			using (Quavito.Eva.Core.ITransaction tx = app.WriteTransaction())
			{
				md = app.Node.CreateMapping();
				md.Mapping = m;
				md.SaveMapping();
				tx.Commit();
			}
			MapEditorControl editor = Assert.IsType<MapEditorControl>(ClientServer.Form.ShowObject(md));
			ClientServer.Click(editor, "biDebug");
			MapDebugger debugger = ClientServer.Field<MapDebugger>(editor, "_debugger");
			ClientServer.Click(debugger, "_biLoadSample");
			ClientServer.Click(debugger, "biRunReal");

			// The debugger runs the stored mapping, rules and all, on the sample.
			MapObjectDocument target = ClientServer.Field<MapObjectDocument>(debugger, "_curTarget");
			Assert.NotEmpty(target.Root.Elements);

			// Run Stepped stops before each rule, with the rule focused in the mapping tree,
			// until NextStep is clicked.
			TreeList mapping = ClientServer.Field<TreeList>(debugger, "tlMapping");
			ToolStripItem[] menu = ClientServer.StripItems(debugger, "biRunStepped", "biMapNextStep");
			ArrayList stops = new ArrayList();
			Timer user = new Timer();
			user.Interval = 50;
			user.Tick += delegate
			{
				if (mapping.FocusedNode != null && !stops.Contains(mapping.FocusedNode.Tag)) stops.Add(mapping.FocusedNode.Tag);
				menu[1].PerformClick();
			};
			user.Start();
			menu[0].PerformClick();
			System.Windows.Forms.Application.DoEvents();
			user.Stop();
			// The stepped run fills a target of its own; the Run's target stays as it was.
			Assert.Single(target.Root.Elements);
			Assert.Single(ClientServer.Field<MapObjectDocument>(debugger, "_curTarget").Root.Elements);
			Assert.Equal(new string[] { "BGM", "DE_1225", "DE_1004" }, Array.ConvertAll(stops.ToArray(), r => r is MappingRule ? ((MappingRule)r).Target : ((MappingRuleSet)r).Target));
		}
	}
}
