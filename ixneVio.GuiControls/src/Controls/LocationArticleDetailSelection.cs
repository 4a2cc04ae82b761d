/*
 * Shows the article details stored for one article at one partner location in a grid, lets the
 * user delete selected details and can switch to a different article by searching for an EAN. The
 * caller must set PartnerLocation and Article before the form loads, because Load reads both and
 * takes App from the location. _articledetails is the list bound to the grid. Load,
 * GetArticleDetails, DeleteSelection and SeekEan all change this list, and after each change the
 * grid's DataSource is reset so the new contents appear.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quavito.Goma;
using Quavito.Eva.Core;
using Quavito.Services;
using Quavito.Collections;

using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using Quavito.Eva.Gui;
using Application = ixneVio.Data.Application;
using Char = System.Char;
using Exception = System.Exception;
using Math = System.Math;

#endregion


namespace ixneVio.GuiControls.Controls
{
    //-------------------------------------------------------------------
    public partial class LocationArticleDetailSelection : Form
    {
        /// <summary>
        /// The grid's data source, filled by query results and shrunk when details are deleted.
        /// </summary>
        private List<ArticleDetail> _articledetails;
        private Location _partnerLocation;
        /// <summary>
        /// Not supplied by the caller, but copied from PartnerLocation.Application during Load.
        /// </summary>
        private Application _app;
        private Article _article;

        //-------------------------------------------------------------------
        public LocationArticleDetailSelection()
        {
            this.InitializeComponent();

            _articledetails = new List<ArticleDetail>();
        }

        //-------------------------------------------------------------------
        public Location PartnerLocation
        {
            get
            {
                return _partnerLocation;
            }
            set
            {
                _partnerLocation = value;
            }
        }
        //-------------------------------------------------------------------
        public Application App
        {
            get
            {
                return _app;
            }
            set
            {
                _app = value;
            }
        }

        //-------------------------------------------------------------------
        public Article Article
        {
            get
            {
                return _article;
            }
            set
            {
                _article = value;
            }
        }

        //-------------------------------------------------------------------
        private void LocationArticleDetailSelection_Load(object sender, EventArgs e)
        {

            // App must be set before any query, since GetArticleDetails opens its transaction
            // through it.
            App = this.PartnerLocation.Application;

            _lblLocationName.Text = PartnerLocation.Type.ToString() + "-" + PartnerLocation.Name;
            _lblPartnerName.Text = PartnerLocation.Partner.Name;
            _lblGLN.Text = PartnerLocation.GLN;

            _lblArticleNumber.Text = Article.ArticleNumber;
            _lblArticleDescription.Text = Article.ArticleDescription;


            // The list is filled before binding, and the columns are arranged only after binding,
            // because SetColumnHeader works on the columns the grid created for the bound data.
            GetArticleDetails();

            _egvArticleDetails.DataSource = _articledetails;

            this.SetColumnHeader();
        }

        //-------------------------------------------------------------------
        private void GetArticleDetails()
        {
            // variables
            Query query;
            IReadSet result;

            // get object
            using (App.ReadTransaction())
            {
                query = App.CreateQuery(typeof(ArticleDetail));
                // Selects only details whose Article field refers to the article passed in by the
                // caller.
                query.Criterion = query.Field("Article") == Article;
                result = query.Execute();

                // check result
                if (result.Count > 0)
                {
                    _articledetails.Clear();
                    for (int i = 0; i < result.Count; i++)
                    {
                        _articledetails.Add(result[i] as ArticleDetail);
                    }
                }
            }
        }


        //-------------------------------------------------------------------
        private void SetColumnHeader()
        {
            // Keeps nine columns by index and hides the rest, giving the kept ones width 75 and a
            // fixed display order. For example, column 46 appears first, column 2 second and
            // column 30 last. Indexes above the actual column count never match, so those columns
            // are simply not placed.
            GridView gridView = _egvArticleDetails.MainView as GridView;

            for (int i = 0; i < gridView.Columns.Count; i++)
            {
                if (i == 2 || i == 3 
                    || i == 7 || i == 15
                    || i == 17 || i == 29
                    || i == 30 || i == 33
                    || i == 46)
                {
                    gridView.Columns[i].Width = 75;
                    switch(i)
                    {
                        case 2:
                            gridView.Columns[i].VisibleIndex = 1;
                            break;
                        case 3:
                            gridView.Columns[i].VisibleIndex = 2;
                            break;
                        case 7:
                            gridView.Columns[i].VisibleIndex = 3;
                            break;
                        case 15:
                            gridView.Columns[i].VisibleIndex = 5;
                            break;
                        case 17:
                            gridView.Columns[i].VisibleIndex = 7;
                            break;
                        case 29:
                            gridView.Columns[i].VisibleIndex = 4;
                            break;
                        case 30:
                            gridView.Columns[i].VisibleIndex = 8;
                            break;
                        case 33:
                            gridView.Columns[i].VisibleIndex = 6;
                            break;
                        case 46:
                            gridView.Columns[i].VisibleIndex = 0;
                            break;
                    }
                }
                else
                {
                    // A VisibleIndex of -1 hides the column in the grid view.
                    gridView.Columns[i].VisibleIndex = -1;
                }
            }
        }

        //-------------------------------------------------------------------
        private void _miDelete_Click(object sender, EventArgs e)
        {
            this.DeleteSelection();
        }

        //-------------------------------------------------------------------
        private void DeleteSelection()
        {
            // check grid rows
            GridView gridView = _egvArticleDetails.MainView as GridView;
            // With MultiSelect on, this can return several row handles. If nothing is selected,
            // nothing is deleted.
            int[] selectedIndex = gridView.GetSelectedRows();
            if (selectedIndex == null || selectedIndex.Length == 0)
                return;

            // delete selected article details
            try
            {
                using (ITransaction write = this.App.WriteTransaction())
                {
                    ArticleDetail articledetail = null;

                    // The rows are collected into their own list first, before anything is
                    // deleted. Removing items from _articledetails changes which object a row
                    // handle points to, so resolving handles during the delete loop would pick the
                    // wrong rows.
                    List<ArticleDetail> selectedDetails = new List<ArticleDetail>();
                    foreach (int index in selectedIndex)
                        selectedDetails.Add(gridView.GetRow(index) as ArticleDetail);

                    foreach (ArticleDetail selected in selectedDetails)
                    {
                        // check object
                        articledetail = selected;
                        // Each detail is deleted inside the one write transaction and also removed
                        // from the bound list. The deletions take effect together at Commit.
                        this.App.DeleteInstance(articledetail);
                        _articledetails.Remove(articledetail);
                    }

                    write.Commit();

                    // A List gives the grid no change notifications, so the data source is set to
                    // null and then assigned again to make the grid show the shortened list.
                    _egvArticleDetails.DataSource = null;
                    _egvArticleDetails.DataSource = _articledetails;
                }
            }
            catch (Exception ex)
            {
                // Any failure while deleting or committing is reported in a message box and not
                // rethrown.
                MessageBox.Show(ex.Message);
            }
        }

        private void _egvArticleDetails_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is placed relative to the form, but the click point is relative to the
                // grid, which sits below the header group. That is why 90 pixels are added to Y.
                _cmRightMB.Show(this, new Point(e.X,e.Y+90));
            }
        }

        private void _tbSerchEan_Enter(object sender, EventArgs e)
        {
            // Entering the box clears the previous EAN, so each search starts from empty input.
            _tbSerchEan.Clear();
        }

        private void _SearchEan_Click(object sender, EventArgs e)
        {
            // Only empty text is rejected here. Text made only of spaces passes and is trimmed to
            // empty in SeekEan.
            if(_tbSerchEan.Text == null || _tbSerchEan.Text == string.Empty)
                return;

            this.SeekEan();
        }

        private void SeekEan()
        {
            // variables
            Query query;
            IReadSet result;

            // get object
            using (App.ReadTransaction())
            {
                query = App.CreateQuery(typeof(ArticleDetail));
                // Compares the trimmed input with the Ean field of every ArticleDetail, not only
                // those of the current article.
                query.Criterion = query.Field("Ean") == _tbSerchEan.Text.Trim();
                result = query.Execute();

                // check result
                if (result.Count > 0)
                {
                    _articledetails.Clear();
                    for (int i = 0; i < result.Count; i++)
                    {
                        _articledetails.Add(result[i] as ArticleDetail);
                    }


                    // The displayed article becomes the article of the first match, and the
                    // location becomes that article's Location. App stays the one taken during
                    // Load.
                    this.Article = _articledetails[0].Article;
                    this.PartnerLocation = this.Article.Location;

                    // The header labels are refreshed in the same way as in Load, now for the
                    // article and location found by the search.
                    _lblArticleNumber.Text = Article.ArticleNumber;
                    _lblArticleDescription.Text = Article.ArticleDescription;

                    _lblLocationName.Text = PartnerLocation.Type.ToString() + "-" + PartnerLocation.Name;
                    _lblPartnerName.Text = PartnerLocation.Partner.Name;
                    _lblGLN.Text = PartnerLocation.GLN;

                    // The data source is reset so the grid shows the replaced list, for the same
                    // reason as after a delete.
                    _egvArticleDetails.DataSource = null;
                    _egvArticleDetails.DataSource = _articledetails;
                }
            }
        }
    }
}
