/*
 * Copies variable definitions to and from ExternalVarDef dump objects. Export reads the
 * definitions passed to the list constructor inside one read transaction and stores the linked
 * lookup provider only by name. Import needs a node from the other constructors and applies every
 * dump in one write transaction. Existing definitions are found by name through
 * ImportExportHelpers.CheckIfObjectExists, which also decides whether to skip them, and the lookup
 * provider is re-linked by name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ixneVio.BaseLib;
using ixneVio.ClassLib;
using ixneVio.Data;

namespace ixneVio.ImportExport
{
    public class ImportExportVarDef
    {
        private ExternalVarDef _evd;
        private Data.Application _app;
        private Data.Node _node;
        private ArrayList _alVDs;
        private ImportArgs _importEventArgs;
        private object _o;

        public event DelImport OnObjectExists;

        /// <summary>
        /// Starts at Ask and is updated by the helper through ref, so a choice persists for later
        /// items on this instance.
        /// </summary>
        private ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.Ask;

        public ImportExportVarDef(Data.Application app)
        {
            _evd = new ExternalVarDef();
            _node = app.Node;
            _app = app;
        }

        public ImportExportVarDef(Data.Node n)
        {
            _evd = new ExternalVarDef();
            _node = n;
            _app = n.Application;
        }

        public ImportExportVarDef(ArrayList alVDs, Data.Application app)
        {
            _evd = new ExternalVarDef();
            _alVDs = alVDs;
            _app = app;
        }

        public ExternalVarDef ExportVarDef()
        {
            // Each export replaces the dump list, so the shared _evd that is returned holds only
            // this call's definitions.
            _evd.VarDefListe = new ArrayList();

            try
            {
                using (Quavito.Eva.Core.ITransaction tx = _app.ReadTransaction())
                {
                    VarDefDump vdd;
                    foreach (object o in _alVDs)
                    {
                        VariableDefinition vd = o as VariableDefinition;
                        vdd = new VarDefDump();
                        _evd.VarDefListe.Add(vdd);
                        vdd.Name = vd.Name;
                        vdd.VarType = vd.Type;
                        vdd.Description = vd.Description;
                        vdd.DefaultValue = vd.DefaultValue;
                        vdd.IsSystemLocationBindable = vd.IsSystemLocationBindable;
                        vdd.IsTradingPartnerLocationBindable = vd.IsTradingPartnerLocationBindable;

                        // When a definition has no provider, the dump's provider name stays unset.
                        if (vd.LookupTableValueProvider != null)
                        {
                            vdd.LookupTableValueProvider = vd.LookupTableValueProvider.Name;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures surface as a new Exception carrying only the original message.
                throw new Exception(e.Message);
            }

            return _evd;
        }

        public void ImportVarDef(ExternalVarDef evd)
        {
            bool abortImport = false;

            if (evd == null)
            {
                return;
            }
            try
            {
                using (Quavito.Eva.Core.ITransaction tx = _app.WriteTransaction())
                {
                    foreach (VarDefDump vdd in evd.VarDefListe)
                    {
                        // Reset so that the previous dump's match cannot carry over.
                        _o = null;
                        abortImport = ImportExportHelpers.CheckIfObjectExists(_node.VariableDefinitions, "Name", vdd.Name, _app, ref _o, ref _importEventArgs, ref _importMode, ref OnObjectExists, this);

                        if (abortImport)
                        {
                            // A dump is skipped only if the helper returned true and either the
                            // mode is NeverOverwrite or the user answered No.
                            if (_importMode == ImportExportRepository.Mode.NeverOverwrite || _importEventArgs.No)
                            {
                                continue;
                            }
                        }
                        VariableDefinition vd = _o as VariableDefinition;
                        if (vd == null)
                        {
                            vd = _node.CreateVariableDefinition();
                        }
                        vd.Name = vdd.Name;
                        vd.Type = vdd.VarType;
                        vd.Description = vdd.Description;
                        vd.DefaultValue = vdd.DefaultValue;
                        vd.IsSystemLocationBindable = vdd.IsSystemLocationBindable;
                        vd.IsTradingPartnerLocationBindable = vdd.IsTradingPartnerLocationBindable;
                        LookupTableValueProvider vp = GetValueProvider(vdd.LookupTableValueProvider);

                        // When no provider resolves, an existing definition keeps the provider it
                        // already had.
                        if (vp != null)
                        {
                            vd.LookupTableValueProvider = vp;
                        }
                    }
                    // Committed once, after all dumps have been applied.
                    tx.Commit();
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        private LookupTableValueProvider GetValueProvider(string vp)
        {
            LookupTableValueProvider ltVP = null;

            // Null or empty names resolve to null without any lookup.
            if (vp != null && vp != string.Empty)
            {
                ltVP = _app.FindObject(_node.ValueProviders, "Name", vp) as LookupTableValueProvider;
                if (ltVP == null)
                {
                    // Falls back to a database query when the name is not found in the node's
                    // ValueProviders collection.
                    ltVP = GetSystemValueProviderFromDB(vp);
                }

                if (ltVP != null)
                {
                    return ltVP;
                }
            }
            return ltVP;
        }

        private LookupTableValueProvider GetSystemValueProviderFromDB(string vpName)
        {
            Quavito.Eva.Core.Persistence.Query q = _app.CreateQuery(typeof(LookupTableValueProvider));
            // Matches on the application's node rather than _node, and on the exact name; if
            // several match, the first result is used.
            q.Criterion = q.Field("Node") == _app.Node & q.Field("Name") == vpName;
            Quavito.Collections.IReadSet ret = q.Execute();
            LookupTableValueProvider ltVP = null;
            if (ret.Count > 0)
            {
                ltVP = ret[0] as LookupTableValueProvider;
            }

            return ltVP;
        }
    }
}
