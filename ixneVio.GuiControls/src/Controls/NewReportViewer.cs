/*
 * Hosts a Stimulsoft report designer for one stored Reports record. It binds the record's source
 * object type to the report as business data, so the layout can be designed and previewed against
 * real or sample documents. When the view's data changes, view_Changed hands the record to Report,
 * which builds a fresh StiReport, loads the stored layout and registers a sample-backed binding
 * list for the resolved type. Toolbar handlers let the user pick a source type, load one or more
 * documents from a file, and write the layout, source type and output name back inside write
 * transactions. The record (_rp), the selected type and its metadata (oj) are shared by every
 * handler, and the document-loading handlers read oj, so a source type has to be set before they
 * run.
 */
namespace ixneVio.GuiControls.Controls
{
  using System;
  using System.Text;
  using System.IO;
  using System.Windows.Forms;
  using System.Collections;
  using System.Reflection;

  using Quavito.Eva;
  using Quavito.Eva.Gui;
  using ViewControl = ixneVio.GuiApi.ViewControl;
  using Quavito.Eva.Gui.Adapters;
  using Quavito.Eva.Gui.XtraAdapters;

  using ixneVio.GuiApi;
  using ixneVio.Api;
  using ixneVio.Data;
  using ixneVio.ClassLib.Maps;
  using ixneVio.GuiControls.Common;
  using ixneVio.BaseLib;

  using DevExpress.XtraBars;
  using DevExpress.XtraTreeList;
  using DevExpress.XtraEditors;
  using DevExpress.XtraVerticalGrid;
  using DevExpress.XtraGrid.Columns;
  using DevExpress.XtraEditors.Repository;
  using Stimulsoft.Report;

  public class NewReportViewer : ViewControl
  {

    /// <summary>
    /// The record being edited. Only the Report setter assigns it; the save, source-selection and
    /// filename handlers write back into it.
    /// </summary>
    private ixneVio.Data.Reports _rp;
    private System.Windows.Forms.OpenFileDialog ofdObject;
    private System.Windows.Forms.TextBox txtSourceType;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txtFilename;
    private Stimulsoft.Report.Design.StiDesignerControl stiDesignerControl1;
    private DevExpress.XtraBars.Bar ToolBar;
    private DevExpress.XtraBars.Bar bar1;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton toolStripButton1;
    private System.Windows.Forms.ToolStripButton toolStripButton2;
    private System.Windows.Forms.ToolStripButton toolStripButton3;
    private Stimulsoft.Report.StiReport stiReport1;
    private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
    private string Reportstring;

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Resolved in the Report setter or chosen in button4_Click. Its assembly's CodeBase is added
    /// to the report's referenced assemblies, and button2_Click persists its name.
    /// </summary>
    private System.Type _selectedType;

    /// <summary>
    /// Metadata built from _selectedType. Its Root name is the name under which data sources are
    /// registered, and the file-loading handlers read their target type from it.
    /// </summary>
    private ixneVio.ClassLib.Maps.MapObjectMeta oj;

    public NewReportViewer()
    {
      this.InitializeComponent();
      this.stiReport1.SaveReportInResources = true;
      // StiOptions is static, so these settings hold for every report in the process, not just
      // this control's.
      StiOptions.Dictionary.BusinessObjects.AllowUseFields = true;
      StiOptions.Dictionary.BusinessObjects.AllowUseProperties = true;
      Stimulsoft.Report.Design.StiDesigner.DontAskSaveReport = true;

      this.ofdObject.DefaultExt = "edi";
      // The order of these nine entries matters: FilterIndex is 1-based, and button7_Click maps
      // each index to a reader type, with 9 ("All Files") using a configured reader. button6_Click
      // presets index 8. Reordering the filter changes which reader opens a file.
      this.ofdObject.Filter = "Edifact Files (*.edi)|*.edi|XML-Files (*.xml)|*.xml|System Delimited Files (*.asc, *.txt, *.csv, *.sdf)|*.asc;*.txt;*.csv;*.sdf|Fixed Length Files (*.asc)|*.asc|Sap IDoc Xml Files (*.xml)|*.xml|AnsiX12 Files(*.txt)|*.txt|TexWeave Files(*.xml)|*.xml|ediBox Inhouse Files (*.dat, *.txt)|*.dat;*.txt|All Files (*.*)|*.*";
      this.ofdObject.InitialDirectory = ".";
      this.ofdObject.RestoreDirectory = true;
      this.ofdObject.Title = "Load Object from file ...";

    }

    public String SourceTypeText
    {
      get { return this.txtSourceType.Text.ToString(); }
      set { this.txtSourceType.Text = value; }
    }

    public String Filename
    {
      get { return this.txtFilename.Text.ToString(); }
      set { this.txtFilename.Text = value; }
    }



    /// <summary>
    /// Assigning a record discards the current StiReport and its unsaved layout. It builds a new
    /// one, loads the record's stored layout and rebuilds the dictionary from its SourceType. Any
    /// exception is swallowed, so a failure leaves the designer showing whatever state was reached.
    /// A null value sets _rp to null, then throws at ReportData and is caught.
    /// </summary>
    public ixneVio.Data.Reports Report
    {
      get { return _rp; }

      set
      {
        try
        {
          // A new instance is created rather than cleared, so the properties from
          // InitializeComponent are set again by hand.
          this.stiReport1 = new StiReport();
          stiReport1.ReferencedAssemblies = new string[] { "System.Dll", "System.Drawing.Dll", "System.Windows.Forms.Dll", "System.Data.Dll", "System.Xml.Dll", "Stimulsoft.Controls.Dll", "Stimulsoft.Base.Dll", "Stimulsoft.Report.Dll" };
          stiReport1.ReportAlias = "Report";
          stiReport1.ReportGuid = "a3777826af224920b77709efac082b9d";
          stiReport1.ReportName = "Report";
          stiReport1.ReportSource = null;
          stiReport1.ReportUnit = Stimulsoft.Report.StiReportUnitType.Centimeters;
          stiReport1.ScriptLanguage = Stimulsoft.Report.StiReportLanguageType.CSharp;
          // The designer must be pointed at the new instance, or it would keep editing the
          // previous report.
          this.stiDesignerControl1.Report = stiReport1;

          _rp = value;
          if (value.ReportData != null)
          {
            try
            {
              // A layout that fails to load is ignored, leaving the blank report in the designer.
              stiReport1.Load(value.ReportData);
            }
            catch
            {
            }
          }
          // With no SourceType the report keeps its loaded layout, but no business object is
          // registered and no type, source text or filename of an earlier report stays. The type
          // is resolved by name through the plugin manager.
          if (value.SourceType != null)
          {
            _selectedType = ixneVio.BaseLib.PluginManager.GetTypeByName(value.SourceType);
            oj = new ixneVio.ClassLib.Maps.MapObjectMeta(_selectedType);

            SourceTypeText=value.SourceType;
            Filename = value.Output;


            // The binding list wraps the root metadata together with a sample instance from
            // GetSample, giving the dictionary an object of the right shape without any real
            // document.
            object sampleObject = oj.Root.GetSample();
            MapTypeBindingList mtb = new MapTypeBindingList(oj.Root, sampleObject);

            string source = _selectedType.FullName;

            StiOptions.Dictionary.BusinessObjects.AllowUseFields = true;
            StiOptions.Dictionary.BusinessObjects.AllowUseProperties = true;
            // MaxLevel bounds how deep Stimulsoft walks nested business-object members when
            // building the dictionary.
            StiOptions.Dictionary.BusinessObjects.MaxLevel = 20;
            StiOptions.Dictionary.BusinessObjects.FieldsProcessingType = Stimulsoft.Report.Dictionary.StiFieldsProcessingType.All;
            StiOptions.Dictionary.BusinessObjects.PropertiesProcessingType = Stimulsoft.Report.Dictionary.StiPropertiesProcessingType.All;

            // Everything from the previous registration is cleared before RegData, so only this
            // type's data remains. The same sequence appears in button4_Click.
            this.stiReport1.DataSources.Clear();
            this.stiReport1.DataStore.ClearReportDatabase();
            this.stiReport1.DataStore.Clear();
            this.stiReport1.Dictionary.Clear();

            this.stiReport1.RegData(oj.Root.Name, mtb);
            // Type.Assembly.CodeBase is a file URI string, and it is added as a referenced
            // assembly so report scripts can compile against the source type.
            this.RegisterAssemblies(_selectedType.Assembly.CodeBase);
            this.stiReport1.Dictionary.Synchronize();
          }
          else
          {
            _selectedType = null;
            oj = null;
            SourceTypeText = value.SourceType;
            Filename = value.Output;
          }
          this.stiReport1.Dictionary.Synchronize();
          // Synchronize fills the dictionary from registered data, and the designer's dictionary
          // panel is then refreshed to show it.
          this.stiDesignerControl1.InvokeRefreshDictionary();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Registers Source as the report's only data, under Sourcename, replacing whatever the
    /// previous call registered.
    /// </summary>
    public void SetDataSources(String Sourcename, Object Source)
    {
      this.stiReport1.DataStore.ClearReportDatabase();
      this.stiReport1.DataStore.Clear();
      this.stiReport1.DataSources.Clear();
      this.stiReport1.Dictionary.Clear();
      this.stiReport1.RegData(Sourcename, Source);
      // Synchronize must follow RegData, or the dictionary would not list the newly registered
      // source.
      this.stiReport1.Dictionary.Synchronize();
    }

    /// <summary>
    /// The lookups use ArrayList.Contains, which is an exact, case-sensitive string match.
    /// "ixneVio.Api.dll" and "ixneVio.API.dll" would both end up in the list. Entries already present
    /// keep their order, and new ones are appended.
    /// </summary>
    public void RegisterAssemblies(String Sourcename)
    {
      // The existing array is copied into a growable list, then written back as a new array.
      // Worked example: a fresh report has 8 entries; a first call adds the 3 fixed names plus
      // Sourcename for 12. A second call with the same Sourcename finds all four and stays at 12.
      ArrayList refs = new ArrayList();
      foreach (string s in stiReport1.ReferencedAssemblies)
      {
        refs.Add(s);
      }

      if (!refs.Contains("ixneVio.Api.dll"))
      {
        refs.Add("ixneVio.Api.dll");
      }
      if (!refs.Contains(".\\plugins\\ixneVio.Retail2.dll"))
      {
        refs.Add(".\\plugins\\ixneVio.Retail2.dll");
      }
      if (!refs.Contains("ixneVio.GuiControls.dll"))
      {
        refs.Add("ixneVio.GuiControls.dll");
      }

      if (!refs.Contains(Sourcename))
      {
        refs.Add(Sourcename);
      }
      string[] sarr = new string[refs.Count];
      refs.CopyTo(sarr);

      stiReport1.ReferencedAssemblies = sarr;
    }

    /// <summary>
    /// Wired to view.Changed in InitializeComponent. Data instances that are not Reports are
    /// ignored; any Reports instance rebuilds the whole designer through the Report setter.
    /// </summary>
    private void view_Changed(object sender, ViewEventArgs e)
    {
      Reports v = e.View.DataInstance as Reports;

      if (v == null)
        return;

      this.Report = v;

    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.stiReport1 = new Stimulsoft.Report.StiReport();
      this.ofdObject = new System.Windows.Forms.OpenFileDialog();
      this.label1 = new System.Windows.Forms.Label();
      this.txtSourceType = new System.Windows.Forms.TextBox();
      this.txtFilename = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.stiDesignerControl1 = new Stimulsoft.Report.Design.StiDesignerControl();
      this.ToolBar = new DevExpress.XtraBars.Bar();
      this.bar1 = new DevExpress.XtraBars.Bar();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
      this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
      this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
      this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
      ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
      this.toolStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      this.view.ApplicationType = typeof(ixneVio.Data.Application);
      this.view.DataType = typeof(ixneVio.Data.Reports);
      this.view.Description = "Reports view";
      this.view.Changed += new Quavito.Eva.Gui.ViewEventHandler(this.view_Changed);
      // 
      // stiReport1
      // 
      this.stiReport1.ReferencedAssemblies = new string[] {
        "System.Dll",
        "System.Drawing.Dll",
        "System.Windows.Forms.Dll",
        "System.Data.Dll",
        "System.Xml.Dll",
        "Stimulsoft.Controls.Dll",
        "Stimulsoft.Base.Dll",
        "Stimulsoft.Report.Dll"};
      this.stiReport1.ReportAlias = "Report";
      this.stiReport1.ReportGuid = "a3777826af224920b77709efac082b9d";
      this.stiReport1.ReportName = "Report";
      this.stiReport1.ReportSource = null;
      this.stiReport1.ReportUnit = Stimulsoft.Report.StiReportUnitType.Centimeters;
      this.stiReport1.ScriptLanguage = Stimulsoft.Report.StiReportLanguageType.CSharp;
      // 
      // ofdObject
      // 
      this.ofdObject.FileName = "openFileDialog1";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(3, 31);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(68, 13);
      this.label1.TabIndex = 3;
      this.label1.Text = "SourceType:";
      // 
      // txtSourceType
      // 
      this.txtSourceType.Location = new System.Drawing.Point(77, 28);
      this.txtSourceType.Name = "txtSourceType";
      this.txtSourceType.Size = new System.Drawing.Size(468, 20);
      this.txtSourceType.TabIndex = 4;
      // 
      // txtFilename
      // 
      this.txtFilename.Location = new System.Drawing.Point(77, 55);
      this.txtFilename.Name = "txtFilename";
      this.txtFilename.Size = new System.Drawing.Size(468, 20);
      this.txtFilename.TabIndex = 5;
      this.txtFilename.Leave += new System.EventHandler(this.txtFilename_Leave);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(3, 55);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(52, 13);
      this.label2.TabIndex = 6;
      this.label2.Text = "Filename:";
      // 
      // stiDesignerControl1
      // 
      this.stiDesignerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.stiDesignerControl1.ClientSize = new System.Drawing.Size(810, 581);
      this.stiDesignerControl1.Location = new System.Drawing.Point(0, 81);
      this.stiDesignerControl1.Name = "stiDesignerControl1";
      this.stiDesignerControl1.Report = this.stiReport1;
      this.stiDesignerControl1.Text = "Report.mrt-Designer";
      // 
      // ToolBar
      // 
      this.ToolBar.BarName = "ToolBar";
      this.ToolBar.DockCol = 0;
      this.ToolBar.DockRow = 0;
      this.ToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.ToolBar.Text = "ToolBar";
      // 
      // bar1
      // 
      this.bar1.BarName = "ToolBar";
      this.bar1.DockCol = 0;
      this.bar1.DockRow = 0;
      this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.bar1.Text = "ToolBar";
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripSplitButton1});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(810, 25);
      this.toolStrip1.TabIndex = 7;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // toolStripButton1
      // 
      this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButton1.Image = global::ixneVio.GuiControls.Properties.Resources.folder_document;
      this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton1.Name = "toolStripButton1";
      this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
      this.toolStripButton1.Text = "toolStripButton1";
      this.toolStripButton1.Click += new System.EventHandler(this.button7_Click);
      // 
      // toolStripButton2
      // 
      this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButton2.Image = global::ixneVio.GuiControls.Properties.Resources.find;
      this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton2.Name = "toolStripButton2";
      this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
      this.toolStripButton2.Text = "toolStripButton2";
      this.toolStripButton2.Click += new System.EventHandler(this.button6_Click);
      // 
      // toolStripButton3
      // 
      this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButton3.Image = global::ixneVio.GuiControls.Properties.Resources.disk_blue;
      this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton3.Name = "toolStripButton3";
      this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
      this.toolStripButton3.Text = "toolStripButton3";
      this.toolStripButton3.Click += new System.EventHandler(this.button2_Click);
      // 
      // toolStripSplitButton1
      // 
      this.toolStripSplitButton1.Image = global::ixneVio.GuiControls.Properties.Resources.bookmark;
      this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripSplitButton1.Name = "toolStripSplitButton1";
      this.toolStripSplitButton1.Size = new System.Drawing.Size(132, 22);
      this.toolStripSplitButton1.Text = "Set Source Object";
      this.toolStripSplitButton1.Click += new System.EventHandler(this.button4_Click);
      // 
      // NewReportViewer
      // 
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.stiDesignerControl1);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.txtFilename);
      this.Controls.Add(this.txtSourceType);
      this.Controls.Add(this.label1);
      this.Name = "NewReportViewer";
      this.Size = new System.Drawing.Size(810, 662);
      ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion


    /// <summary>
    /// Opens stiReport1 in Stimulsoft's standalone designer, attaching a StiDesigner first if the
    /// report has none.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
      this.stiReport1.Dictionary.Synchronize();
      if (this.stiReport1.Designer == null)
      {
        this.stiReport1.Designer = new Stimulsoft.Report.Design.StiDesigner();
      }
      this.stiReport1.Design();

    }

    /// <summary>
    /// Wired to the disk toolbar button. Saves the layout bytes, the selected type name and the
    /// filename text in one write transaction. Render errors are swallowed, so saving goes ahead
    /// even when the report does not render.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
    {
      ixneVio.Data.Application a = _rp.Application;
      using (Quavito.Eva.Core.ITransaction tn = a.WriteTransaction())
      {
        ASCIIEncoding enc = new ASCIIEncoding();
        try
        {
          this.stiReport1.Render();
        }
        catch
        {
        }
        // These bytes are what the Report setter passes to StiReport.Load when the record is
        // opened again.
        _rp.ReportData = this.stiReport1.SaveToByteArray();
        // This stores Type.ToString(), which for a plain non-generic type equals the FullName used
        // when the report is reloaded. A report with no type selected keeps its SourceType.
        if (_selectedType != null)
          _rp.SourceType = _selectedType.ToString();
        _rp.Output = txtFilename.Text;
        tn.Commit();
      }

    }



    private void button3_Click(object sender, System.EventArgs e)
    {

    }

    /// <summary>
    /// Wired to the "Set Source Object" split button. The user picks a type implementing
    /// IMapObjectRoot, and the dictionary is rebuilt around a sample of it. Only SourceType is
    /// committed here; the layout stays unsaved until button2_Click.
    /// </summary>
    private void button4_Click(object sender, EventArgs e)
    {
      Type t = (Type)SelectorForm.Select(ixneVio.BaseLib.PluginManager.GetTypesByInterface("IMapObjectRoot"), "FullName");
      if (t == null)
        return;
      oj = new ixneVio.ClassLib.Maps.MapObjectMeta(t);

      object sampleObject = oj.Root.GetSample();
      MapTypeBindingList mtb = new MapTypeBindingList(oj.Root, sampleObject);

      string source = t.FullName;

      StiOptions.Dictionary.BusinessObjects.AllowUseFields = true;
      StiOptions.Dictionary.BusinessObjects.AllowUseProperties = true;
      StiOptions.Dictionary.BusinessObjects.MaxLevel = 20;
      StiOptions.Dictionary.BusinessObjects.FieldsProcessingType = Stimulsoft.Report.Dictionary.StiFieldsProcessingType.All;
      StiOptions.Dictionary.BusinessObjects.PropertiesProcessingType = Stimulsoft.Report.Dictionary.StiPropertiesProcessingType.All;

      this.stiReport1.DataSources.Clear();
      this.stiReport1.DataStore.ClearReportDatabase();
      this.stiReport1.DataStore.Clear();
      this.stiReport1.Dictionary.Clear();

      this.stiReport1.RegData(oj.Root.Name, mtb);
      this.RegisterAssemblies(t.Assembly.CodeBase);
      this.stiReport1.Dictionary.Synchronize();

      // Set after registration succeeds, so that save and the document loaders use the new type.
      _selectedType = t;
      ixneVio.Data.Application a = Report.Application;
      using (Quavito.Eva.Core.ITransaction tn = a.WriteTransaction())
      {
        Report.SourceType = t.FullName;
        tn.Commit();
      }

    }

    /// <summary>
    /// Pulls objects from a chosen IBackendObjectSender plugin into one MapObjectDocument built
    /// from oj, binds that document's root and renders. oj and _selectedType must already be set;
    /// any failure is swallowed.
    /// </summary>
    private void button5_Click(object sender, System.EventArgs e)
    {
      Type ty = (Type)SelectorForm.Select(ixneVio.BaseLib.PluginManager.GetTypesByInterface("IBackendObjectSender"), "FullName");

      if (ty != null)
      {
        try
        {
          IBackendObjectSender s = ixneVio.BaseLib.PluginManager.CreateInstance(ty) as IBackendObjectSender;
          s.Initialize(null);
          ArrayList items = new ArrayList();


          ixneVio.ClassLib.Maps.MapObjectDocument sourceDoc = new MapObjectDocument(oj);
          // Each Current is loaded into the same document, so every object the sender yields is
          // merged before binding.
          while (s.MoveNext())
          {
            sourceDoc.LoadObject(s.Current);
          }
          IMapObjectRoot obj = s.Current;

          MapTypeBindingList mtb = new MapTypeBindingList(sourceDoc.RootMeta.Root, sourceDoc.Root.Instance);

          this.SetDataSources(oj.Root.Name, mtb);

          this.RegisterAssemblies(_selectedType.Assembly.CodeBase);
          this.stiReport1.Render();
        }
        catch (Exception)
        {
        }
      }

    }

    /// <summary>
    /// Wired to the find toolbar button. The user picks an analyzer from the record's node (or the
    /// application node when there is no record) and a file. The analyzer lists the file's
    /// documents, and the user picks from that list. The first chosen document is read with oj's
    /// type and rendered.
    /// </summary>
    private void button6_Click(object sender, EventArgs e)
    {
      EntityAnalyzer ea = null;
      Node node;

      using (Quavito.Eva.Core.ITransaction tn = base.Context.App.ReadTransaction())
      {
        node = base.Context.App.Node;
        if (Report != null)
          node = Report.Node;

        ea = (EntityAnalyzer)SelectorForm.Select(node.GetAccessableAnalyzers(), "Name");

       }
      if (ea == null)
        return;


      // Index 8 presets the ediBox inhouse entry of the filter.
      this.ofdObject.FilterIndex = 8;



      if (this.ofdObject.ShowDialog(this) != DialogResult.OK)
      {
        return;
      }


      FileStream fs = new FileStream(this.ofdObject.FileName, FileMode.Open, FileAccess.Read, FileShare.Read, 32768);

      IEntityAnalyzer an = null;
      using (Quavito.Eva.Core.ITransaction tn = base.Context.App.ReadTransaction())
      {
        an = ixneVio.ClassLib.Utils.GetInitializedAnalyzer(ea, fs);
      }

      ArrayList items = new ArrayList();
      ArrayList strings = new ArrayList();
      while (an.ReadNext())
      {
        // Only document-level nodes are offered; other node types the analyzer reports are
        // skipped.
        if (an.Current.NodeType != EntityNodeType.Document)
          continue;

        items.Add(an.Current);
        // The 1-based counter prefix keeps labels unique, so IndexOf below maps a selected label
        // back to its own item even when two documents share DocType and DocNumber.
        string s = string.Format("[{0}] {1} - {2}",
                                    items.Count,
            ((an.Current as IEntityDocument).DocType),
            ((an.Current as IEntityDocument).DocNumber));

        strings.Add(s);
      }

      object[] selection = SelectorForm.SelectMulti(strings);
      if ((selection == null) || (selection.Length == 0))
      {
        fs.Close();
        return;
      }
      MapObjectDocumentSet documents = new MapObjectDocumentSet();
      IObjectReader reader = null;
      foreach (string s in selection)
      {
        DateTime sT = DateTime.Now;
        long t1 = sT.Ticks;

        int i = strings.IndexOf(s);

        IEntityDocument d = items[i] as IEntityDocument;

        // The analyzer has already read past the documents, so the stream is rewound to each
        // document's offset, and a fresh configured reader starts reading there.
        fs.Seek(d.Offset, SeekOrigin.Begin);
        using (Quavito.Eva.Core.ITransaction tn = base.Context.App.ReadTransaction())
        {
          reader = ixneVio.ClassLib.Utils.GetConfiguredReader(ea.CoreObjectReader, fs);
        }
        MapObjectDocument document = reader.ReadNextObject(this.oj.MapObjectType) as MapObjectDocument;

        DateTime eT = DateTime.Now;
        long t2 = eT.Ticks;
        double seconds = (t2 - t1) / 10000000.0;

        documents.Add(document);
      }

      try
      {
        // Only the first selected document is bound to the report, even when several were read
        // into the set.
        MapTypeBindingList mtb = new MapTypeBindingList(documents[0].Root.MetaItem, documents[0].Root.Instance);


        this.SetDataSources(oj.Root.Name, mtb);

        this.RegisterAssemblies(_selectedType.Assembly.CodeBase);
        this.stiReport1.Render();
      }
      catch
      {
      }
      fs.Close();
    }

    /// <summary>
    /// Wired to the folder toolbar button. Reads the first object from a file with a reader chosen
    /// by the dialog's filter index, binds it and renders. Errors in reading or binding are
    /// swallowed, and the stream is closed afterwards.
    /// </summary>
    private void button7_Click(object sender, EventArgs e)
    {
      bool config = false;
      if (this.ofdObject.ShowDialog(this) != DialogResult.OK)
      {
        return;
      }

      FileStream fs = new FileStream(this.ofdObject.FileName, FileMode.Open, FileAccess.Read, FileShare.Read, 32768);

      MapObjectDocument document = null;
      IObjectReader reader = null;
      switch (this.ofdObject.FilterIndex)
      {
        case 1:
          reader = new EdifactObjectReader();
          break;
        case 2:
          reader = new XmlObjectReader();
          break;
        case 3:
          reader = new SDFObjectReaderEx();
          break;
        case 4:
          reader = new FixedLengthObjectReaderEx();
          break;
        case 5:
          // The SAP reader is created by type name through the plugin manager. If no instance
          // results, reader stays null and the method returns before reading.
          reader = PluginManager.CreateInstance("ixneVio.Sap.SapIDocObjectReader") as IObjectReader;
          break;
        case 6:
          reader = new AnsiX12ObjectReader();
          break;
        case 7:
          reader = new XmlObjectReader();
          break;
        case 8:
          reader = new ediBoxInhouseObjectReader();
          break;
        case 9:
          reader = this.GetConfiguredReader(fs);
          config = true;
          break;
      }

      if (reader == null)
        return;
      // A reader from GetConfiguredReader has already been initialized with the stream, so
      // Initialize is skipped for index 9.
      if (!config)
        reader.Initialize(fs, null);


      DateTime sT = DateTime.Now;
      long t1 = sT.Ticks;

      try
      {
        document = reader.ReadNextObject(this.oj.Root.DataType) as MapObjectDocument;

        MapTypeBindingList mtb = new MapTypeBindingList(document.Root.MetaItem, document.Root.Instance);



        // Unlike SetDataSources, the dictionary is not cleared here. The data is registered under
        // the document root's metadata name rather than oj.Root.Name.
        this.stiReport1.DataSources.Clear();
        this.stiReport1.DataStore.ClearReportDatabase();
        this.stiReport1.DataStore.Clear();
        this.stiReport1.RegData(document.Root.MetaItem.Name, mtb);
        this.stiReport1.Render();
        this.stiReport1.Dictionary.Synchronize();

      }
      catch (Exception)
      {
      }

      DateTime eT = DateTime.Now;
      long t2 = eT.Ticks;
      double seconds = (t2 - t1) / 10000000.0;


      fs.Close();
      this.stiReport1.Dictionary.Synchronize();

    }
    /// <summary>
    /// Lets the user pick a configured CoreObjectReader from the record's node, falling back to the
    /// application node, and binds it to the stream. It returns null when nothing is picked.
    /// </summary>
    private IObjectReader GetConfiguredReader(Stream s)
    {
      IObjectReader reader = null;
      CoreObjectReader cr;
      using (Quavito.Eva.Core.ITransaction tn = base.Context.App.ReadTransaction())
      {
        Node node = base.Context.App.Node;
        if (Report.Node != null)
          node = Report.Node;
        cr = SelectorForm.Select(node.GetAccessableReaders(), "Name") as CoreObjectReader;
        if (cr != null)
          reader = ixneVio.ClassLib.Utils.GetConfiguredReader(cr, s);
      }
      return reader;
    }

    /// <summary>
    /// Each time the filename box loses focus, the text is committed to Output in its own
    /// transaction, without waiting for the save button.
    /// </summary>
    private void txtFilename_Leave(object sender, EventArgs e)
    {
      ixneVio.Data.Application a = Report.Application;
      using (Quavito.Eva.Core.ITransaction tn = a.WriteTransaction())
      {
        Report.Output = txtFilename.Text;
        tn.Commit();
      }
    }


  
  }
}
