/*
 * A dialog that lists the articles stored for one partner location in a grid, and lets the user
 * delete the selected articles or open a detail dialog for the first selected one. PartnerLocation
 * must be set before the form loads: the Load handler takes App from it, fills the header labels,
 * queries the articles into _articles and binds that list to the grid. Deleting and showing
 * details both start from the grid's current selection. Deleting removes each article and its
 * details in one write transaction, then rebinds the shrunken list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Goma;

using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Quavito.Collections;

namespace ixneVio.GuiControls.Controls {
  public partial class LocationArticleSelection : Form {

    List<Article> _articles;
    Location _partnerLocation;
    ixneVio.Data.Application _app;

    private System.Windows.Forms.ContextMenuStrip _cmRightMB;
    private System.Windows.Forms.ToolStripMenuItem _miDelete;

    private GroupBox _gbArtikel;
    Label _lblPartnerName;
    Label _lblPartner;
    Label _lblLocationName;
    Label _lblLocation;
    Label _lblGLN;
    Label _lblILN;
    private DevExpress.XtraGrid.GridControl _egvArticles;
    DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    private ToolStripMenuItem _miShowArticleDetails;
    

    public LocationArticleSelection() {
      InitializeComponent();
      _articles = new List<Article>();
    }

    public Location PartnerLocation {
      get { return _partnerLocation; }
      set { _partnerLocation = value; }
    }

    public ixneVio.Data.Application App {
      get { return _app; }
      set { _app = value; }
    }

    void LocationArticleSelection_Load(object sender, EventArgs e) {

      // App is always replaced from PartnerLocation here, so a value assigned to App before Load
      // does not survive.
      App = PartnerLocation.Application;

      _lblLocationName.Text = PartnerLocation.Type.ToString() + "-" + PartnerLocation.Name;
      _lblPartnerName.Text = PartnerLocation.Partner.Name;
      _lblGLN.Text = PartnerLocation.GLN;

      GetArticles();
      _egvArticles.DataSource = _articles;
      SetColumnHeader();

    }


    void GetArticles() {
      using (App.ReadTransaction()) {
        Quavito.Goma.Query q = App.CreateQuery(typeof(Article));
        // Only articles whose Location field equals this form's PartnerLocation are fetched.
        q.Criterion = q.Field("Location") == PartnerLocation;
       
        IReadSet artSet = q.Execute();
        // An empty result leaves _articles untouched, which on first load means the grid binds to
        // an empty list.
        if (artSet.Count > 0) {
          _articles.Clear();
          for (int i = 0; i < artSet.Count; i++) {
             _articles.Add(artSet[i] as Article);
          }
          

        }
      }
    }

    void SetColumnHeader()
    {
        // Columns are hidden by position: with 15 columns, indices 0, 1, 2, 6, 8, 9, 11, 12 and 13
        // get VisibleIndex -1, leaving 3, 4, 5, 7, 10 and 14 visible, all 100 pixels wide. The
        // positions follow the column order the grid builds from Article, so reordering Article's
        // properties changes which columns show.
        GridView thisView = _egvArticles.MainView as GridView;


       
        for (int i = 0; i < thisView.Columns.Count; i++)
        {
            thisView.Columns[i].Width = 100;
           
            if (   (i == 0)
                || (i == 1)
                || (i == 2)
                || (i == 6) 
                || (i == 8)
                || (i == 9)
                || (i == 11)
                || (i == 12)
                || (i == 13)
                 ) 
            {
                thisView.Columns[i].VisibleIndex = -1;
            }
        }

    }


    void DeleteSelection() {

      GridView view = _egvArticles.MainView as GridView;
      int[] selectedRows = view.GetSelectedRows();
      if (selectedRows == null || selectedRows.Length == 0) return;

      try {
        using (Quavito.Eva.Core.ITransaction t = App.WriteTransaction()) {
          Article art = null;         

          // Every selected row handle is resolved to its article before anything is deleted, so
          // removing items from the bound list cannot change what a later handle points to.
          List<Article> selectedArticles = new List<Article>();
          foreach (int row in selectedRows) {
            selectedArticles.Add(view.GetRow(row) as Article);
          }
          foreach (Article selected in selectedArticles) {
            art = selected;

            // An article's details are deleted before the article itself, inside the same
            // transaction.
            foreach (ArticleDetail det in art.Details) {
              App.DeleteInstance(det); 
           }
           
            App.DeleteInstance(art);
            _articles.Remove(art);

          }

          t.Commit();
          // Setting DataSource to null and back makes the grid re-read _articles, because a
          // List<T> does not notify the grid of removals.
          _egvArticles.DataSource = null;
          _egvArticles.DataSource = _articles;
        }
      }
      catch (Exception ex) {
        MessageBox.Show(ex.Message);

      }
    }

    void _miDelete_Click(object sender, EventArgs e) {
      DeleteSelection();
    }

    void _egvArticles_MouseClick(object sender, MouseEventArgs e) {
      if (e.Button == System.Windows.Forms.MouseButtons.Right) {
        // e.X and e.Y are relative to the grid, which sits at (9, 50) on the form, so shifting Y
        // by 40 places the menu near the cursor in form coordinates.
        _cmRightMB.Show(this, new Point(e.X, e.Y + 40));
      }
    }

    void _miShowArticleDetails_Click(object sender, EventArgs e)
    {
        GridView view = _egvArticles.MainView as GridView;

        int[] selectedRows = view.GetSelectedRows();

        if (selectedRows == null || selectedRows.Length == 0) return;
        
        Article art = null;
        using (App.ReadTransaction())
        {
            // Only the first selected row is used; the loop breaks after one pass.
            foreach (int row in selectedRows)
            {
                art = (view.GetRow(row) as Article);
                break;
            }
        }
        if (art == null)
            return;

        // The detail dialog is modal and receives the same location plus the chosen article.
        LocationArticleDetailSelection detailSelection = new LocationArticleDetailSelection();
        detailSelection.PartnerLocation = PartnerLocation;
        detailSelection.Article = art;
        detailSelection.ShowDialog();
    }
  }
}
