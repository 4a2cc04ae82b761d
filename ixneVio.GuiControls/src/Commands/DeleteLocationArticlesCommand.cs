/*
 * Removes the articles held by a Location, either through a selection dialog or all at once.
 * DeleteLocationArticlesCommand opens a write transaction, shows LocationArticleSelection modally
 * for the first target Location, and commits when the dialog closes.
 * DeleteAllLocationArticlesCommand first checks under a read transaction that the location has
 * articles. It then deletes the articles with their details in batches, committing and clearing
 * caches after roughly every 500 deletions. Errors are rewrapped with the method name and shown in
 * an error message box.
 */
using System;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Services.Commands;
using System.Windows.Forms;
using ixneVio.Data;
using ixneVio.GuiControls.Controls;

namespace ixneVio.GuiControls.Commands
{
    class DeleteLocationArticlesCommand : CoreCommand
    {
        private static string _name = "Delete Articles";
        public DeleteLocationArticlesCommand(IMetaClass locMetaClass)
            : base(_name, locMetaClass)
        {

        }      

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            try
            {
                using (ITransaction tx = Application.WriteTransaction())
                {
                    foreach (object _o in context.Targets)
                    {
                        // Only the first target counts. If its exact type is not Location, the
                        // loop ends without showing the dialog, and the empty transaction is still
                        // committed.
                        if (_o.GetType() != typeof(Data.Location))
                            break;
                        try
                        {
                            Location _l = _o as Location;
                            if (_l == null)
                                throw new Exception("Can't get an instance of location object in \"ChangeLocationPartner.OnExecute\". ");

                            LocationArticleSelection _las = new LocationArticleSelection();
                            _las.PartnerLocation = _l;
                            // ShowDialog blocks until the dialog is closed. The write transaction
                            // stays open meanwhile and is committed only afterwards.
                            _las.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            // The failure is rewrapped with context and reaches the outer catch,
                            // which shows it without committing. The finally block resets the
                            // cursor in every case.
                            throw new Exception("Problems occured during deleting articles in Method 'DeleteLocationArticlesCommand'. " + ex.Message);
                        }
                        finally
                        {
                            Cursor.Current = Cursors.Default;
                        }
                        break;
                    }
                    tx.Commit();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;
            return true;
        }
    }

    class DeleteAllLocationArticlesCommand : CoreCommand
    {
        private static string _name = "Delete All Articles";
        public DeleteAllLocationArticlesCommand(IMetaClass locMetaClass)
            : base(_name, locMetaClass)
        {

        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            try
            {
                foreach (object _o in context.Targets)
                {
                    if (_o.GetType() != typeof(Data.Location))
                        break;
                    try
                    {
                        Location _l;
                        // The read transaction only checks the location and its Articles.
                        // Returning here for a missing or empty list deletes nothing, and the
                        // finally block still restores the cursor.
                        using (Application.ReadTransaction())
                        {
                            Cursor.Current = Cursors.WaitCursor;

                            _l = _o as Location;
                            if (_l == null)
                                return;

                            if (_l.Articles == null || _l.Articles.Count == 0)
                                return;
                            
                        }
                        // This runs after the read transaction has closed, and
                        // RemoveLocationArticles opens its own write transactions.
                        RemoveLocationArticles(_l);                        
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Problems occured during deleting articles in Method 'DeleteLocationArticlesCommand'. " + ex.Message);
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;
            return true;
        }

        /// <summary>
        /// Count rises by one per ArticleDetail and one per Article, and is tested only after a
        /// whole article, so a batch can pass 500. For example, at count 497 an article with 4
        /// details adds 5, giving 502. That triggers a commit and a new transaction, and count
        /// restarts at 0.
        /// </summary>
        private void RemoveLocationArticles(Location l)
        {
            ITransaction tx = Application.WriteTransaction();
            try
            {
                int count = 0,
                    max = l.Articles.Count;

                foreach (Article art in l.Articles)
                {
                    foreach (ArticleDetail ad in art.Details)
                    {
                        Application.DeleteInstance(ad);
                        count++;
                    }
                    Application.DeleteInstance(art);
                    count++;
                    if (count >= 500)
                    {
                        count = 0;
                        CommitDisposeClearCache(ref tx);
                        tx = Application.WriteTransaction();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Problems occured during deleting articles in Method 'RemoveLocationArticles'. " + ex.Message);   
            }
            finally
            {
                // Whatever is still open is committed here, including when the loop threw, so
                // deletions made before a failure are kept. The IsCompleted check skips a
                // transaction that was already completed.
                if(!tx.IsCompleted)
                    CommitDisposeClearCache(ref tx);
            }
        }

        /// <summary>
        /// Each batch ends in this order: commit, dispose, then ClearCaches on the application. The
        /// caller opens the next transaction itself.
        /// </summary>
        private void CommitDisposeClearCache(ref ITransaction tx)
        {
            tx.Commit();
            tx.Dispose();
            Application.ClearCaches();
        }
    }
}
