/*
 * Copies lookup-table value providers and their entries to and from ExternalValueProvider dump
 * objects. Export reads the providers passed to the list constructor inside one read transaction.
 * Import needs a node, which the other constructors set, and applies every dump inside one write
 * transaction. For each incoming provider, ImportExportHelpers.CheckIfObjectExists looks up an
 * existing one by name and decides whether to skip it. Otherwise the existing provider, or a newly
 * created one, is overwritten, and entries are merged by value.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ixneVio.BaseLib;
using ixneVio.ClassLib;
using ixneVio.Data;

namespace ixneVio.ImportExport
{
    public class ImportExportValueProvider
    {
        private ArrayList _alVPs;
        private ExternalValueProvider _evp;
        private Data.Application _app;
        private Data.Node _node;
        private LookupTableValueProvider _vp;
        private ImportArgs _importEventArgs;
        private object _o;

        public event DelImport OnObjectExists;

        /// <summary>
        /// Passed by reference to the helper, so a mode chosen for one item carries over to later
        /// items and to later imports on this instance.
        /// </summary>
        private ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.Ask;


        public ImportExportValueProvider(Data.Application app)
        {
            _evp = new ExternalValueProvider();
            _node = app.Node;
            _app = app;
        }

        public ImportExportValueProvider(object obj)
        {
            _evp = new ExternalValueProvider();
            // Types are compared exactly, so subclasses of LookupTableValueProvider or Node are
            // not recognized here.
            if (obj.GetType() == typeof(LookupTableValueProvider))
            {
                LookupTableValueProvider vp = obj as LookupTableValueProvider;
                _node = vp.Node;
                _app = vp.Application;
                _vp = vp;
            }
            else if (obj.GetType() == typeof(Node))
            {
                Node n = obj as Node;
                _node = n;
                _app = n.Application;
            }
        }

        public ImportExportValueProvider(ArrayList alVPs, Data.Application app)
        {
            _evp = new ExternalValueProvider();
            _alVPs = alVPs;
            _app = app;
        }

        public ExternalValueProvider ExportValueProvider()
        {
            // The dump list is replaced on each export, so the same _evp object is returned
            // holding only this call's providers.
            _evp.ValueProviderListe = new ArrayList();

            try
            {
                using (Quavito.Eva.Core.ITransaction tx = _app.ReadTransaction())
                {
                    ValueProviderDump vpd;
                    foreach (object o in _alVPs)
                    {
                        LookupTableValueProvider vp = o as LookupTableValueProvider;
                        vpd = new ValueProviderDump();
                        vpd.ValueProviderEntryListe = new ArrayList();
                        _evp.ValueProviderListe.Add(vpd);
                        vpd.Name = vp.Name;
                        vpd.BackendLookupProviderTypeName = vp.BackendLookupProviderTypeName;
                        vpd.BackendLookupProviderRefrenceName = vp.BackendLookupProviderReference;
                        ExportValueProvider(vp, vpd);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a new Exception carrying only the original message.
                throw new Exception(e.Message);
            }

            return _evp;
        }

        private void ExportValueProvider(LookupTableValueProvider vProvider, ValueProviderDump vpd)
        {
            ValueProviderEntryDump vped;
            foreach (LookupTableValueProviderEntry e in vProvider.Entries)
            {
                vped = new ValueProviderEntryDump();
                vpd.ValueProviderEntryListe.Add(vped);
                vped.Val = e.Val;
                vped.Description = e.Description;
                vped.ValueProviderName = vProvider.Name;
            }
        }

        public void ImportValueProvider(ExternalValueProvider evp)
        {
            bool abortImport = false;

            if (evp == null)
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                using (Quavito.Eva.Core.ITransaction tx = _app.WriteTransaction())
                {
                    foreach (ValueProviderDump vpd in evp.ValueProviderListe)
                    {
                        // Reset so that a match found for the previous dump cannot be reused.
                        _o = null;
                        abortImport = ImportExportHelpers.CheckIfObjectExists(_node.ValueProviders, "Name", vpd.Name, _app, ref _o, ref _importEventArgs, ref _importMode, ref OnObjectExists, this);

                        if (abortImport)
                        {
                            // A dump is skipped only when the helper returned true and either the
                            // mode is NeverOverwrite or the user answered No; otherwise _o, if
                            // set, is overwritten in place.
                            if (_importMode == ImportExportRepository.Mode.NeverOverwrite || _importEventArgs.No)
                            {
                                continue;
                            }
                        }
                        LookupTableValueProvider vp = _o as LookupTableValueProvider;

                        if (vp == null)
                        {
                            vp = _node.CreateLookupTableValueProvider();
                        }
                        vp.Name = vpd.Name;
                        vp.BackendLookupProviderTypeName = vpd.BackendLookupProviderTypeName;
                        vp.BackendLookupProviderReference = vpd.BackendLookupProviderRefrenceName;
                        ImportValueProvider(vpd, vp);

                    }
                    // There is a single commit after all dumps, so an exception on any one of them
                    // skips the commit for all of them.
                    tx.Commit();
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                // The wait cursor set above is restored whether or not the import failed.
                Cursor.Current = Cursors.Default;
            }
        }

        private void ImportValueProvider(ValueProviderDump vpd, LookupTableValueProvider ltVP)
        {
            if (vpd.ValueProviderEntryListe == null)
            {
                return;
            }

            LookupTableValueProviderEntry vpe;
            foreach (ValueProviderEntryDump vped in vpd.ValueProviderEntryListe)
            {
                // Entries are matched by Val: with existing vals A and B and a dump holding B and
                // C, B's description is updated, C is created and A is left untouched.
                vpe = ltVP.FindLookupEntry(vped.Val);
                if (vpe == null)
                {
                    vpe = ltVP.CreateEntry();
                }
                vpe.Val = vped.Val;
                vpe.Description = vped.Description;
            }
        }
    }
}
