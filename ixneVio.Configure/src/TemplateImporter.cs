/*
 * Imports template files from one folder into the application's node, in an order set by each
 * template's type. ImportTemplates gathers .xml, .emapxml and .ejobxml files into the
 * _templateItems list. Each file's type comes from ImportTemplateService and is mapped to a rank.
 * The list is sorted by rank, then by file name. A runtime session is created and attached for the
 * user looked up by name, and each file is imported in Merge mode inside its own write
 * transaction. The _templateItems list is never cleared, so a second ImportTemplates call on the
 * same instance imports the earlier files again.
 */
using ixneVio.Data;
using ixneVio.GuiControls;
using ixneVio.GuiControls.Commands;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Quavito.Eva.Core;
using ixneVio.ImportExport;
using Application = ixneVio.Data.Application;

namespace ixneVio.Configure
{
    public class TemplateImporter
    {
        Application _app;
        Node _n;
        List<TemplateItem> _templateItems;
        /// <summary>
        /// Items sort by Ranking first, then by bare file name. A null or non-TemplateItem argument
        /// always compares as -1.
        /// </summary>
        internal class TemplateItem:IComparable
        {
            internal string Type;
            internal string Filename;
            internal int Ranking; 

            public int CompareTo(object obj)
            {
                if (obj == null
                ||  obj.GetType() != typeof(TemplateItem))
                {
                    return -1;
                }
                int r = this.Ranking.CompareTo((obj as TemplateItem).Ranking);
                if (r == 0 
                && this.Filename != null)
                {
                    // Directory parts are ignored, so two files with the same rank are ordered by
                    // name alone. For example, a.xml comes before b.xml whatever folders they are
                    // in.
                    return Path.GetFileName(this.Filename).CompareTo(Path.GetFileName((obj as TemplateItem).Filename));
                }
                return r;
            }
        }
        ImportTemplateService _its = new ImportTemplateService();
        public TemplateImporter(Application app)
        {
            _app = app;
            _n = app.Node;
            _templateItems = new List<TemplateItem>();
        }

        public void ImportTemplates(string path)
        {
            AddFiles(path, "*.xml");
            AddFiles(path, "*.emapxml");
            AddFiles(path, "*.ejobxml");
            // The order produced here is the import order, so dependencies such as message boxes
            // (rank 10) exist before the maps (60) and jobs (90) that follow them.
            _templateItems.Sort();
            FakeLocalSession();
            // The constructor copies app.Node, which may still be null. It is then read again
            // under a read transaction.
            if (_n == null)
            {
                using (_app.ReadTransaction())
                {
                    _n = _app.Node;
                }
            }
            
            InsertTemplates();
        }

        #region Attempt to Fake LocalSession
        /// <summary>
        /// Creates the runtime session in one committed transaction and attaches it in a second
        /// one. Attaching needs the session reference, which is only known after the first commit.
        /// If no user matches the name, it throws and nothing is imported.
        /// </summary>
        void FakeLocalSession()
        {
            string adminuser = "Admin";
            Guid sessionRef;
            using (ITransaction trans = _app.WriteTransaction())
            {
                Quavito.Goma.Query query = _app.CreateQuery(typeof(User));
                query.Criterion = query.Field("Name") == adminuser;
                Quavito.Collections.IReadSet users = query.Execute();
                if (users.Count == 0)
                {
                    throw new Exception("User " + adminuser + " cannot be logged on.");
                }
                User user = users[0] as User;
                sessionRef = _app.CreateNewRuntimeSession(user).Reference;
                trans.Commit();
            }
            using (ITransaction trans = _app.WriteTransaction())
            {
                _app.SessionAttach(sessionRef);
                trans.Commit();
            }
        }
        #endregion    
        
        #region AddFiles
        void AddFiles(string path, string pattern)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            // Only the pattern's extension is used, compared without regard to case. For example,
            // "*.xml" becomes ".xml". Only files directly in the folder are listed, not
            // subfolders.
            FileInfo[] files = Array.FindAll(di.GetFiles(), f => string.Equals(f.Extension, Path.GetExtension(pattern), StringComparison.OrdinalIgnoreCase));

            foreach (FileInfo fi in files)
            {
                TemplateItem ti = new TemplateItem();
                ti.Filename = fi.FullName;
                ti.Type = _its.GetType(fi);
                // Passed by ref because GetRanking may rewrite the type stored in ti.Type.
                ti.Ranking = GetRanking(ref ti.Type);
                _templateItems.Add(ti);
            }
        }

        /// <summary>
        /// Maps a template type to its sort rank. Lower ranks are imported first.
        /// </summary>
        int GetRanking(ref string type)
        {
            switch (type)
            {
                case "ExternalMessageBox":
                    return 10;
                case "ExternalTypeRepository":
                    return 20;
                case "ExternalChannel":
                    return 30;
                case "ExternalValueProvider":
                    return 40;
                case "ExternalLookupTableType":
                    return 50;
                case "ExternalLookupTable":
                    return 55;
                case "Map":
                    return 60;
                case "ExternalVarDef":
                    return 65;
                // All three partner variants are renamed to "ExternalPartner", which is the case
                // InsertTemplates handles, but they keep separate ranks. For example,
                // "ExternalPartner_TradingPartner" becomes "ExternalPartner" with rank 75. It
                // sorts after templates (70) and before system partners (80).
                case "ExternalPartner_Template":
                    type = "ExternalPartner";
                    return 70;
                case "ExternalPartner_TradingPartner":
                    type = "ExternalPartner";
                    return 75;
                case "ExternalPartner_SystemPartner":
                    type = "ExternalPartner";
                    return 80;
                case "Job":
                    return 90;
                case "ExternalEventListerner":
                    return 95;
                default:
                    // Unknown types sort last. InsertTemplates has no case for them, so their
                    // transaction commits without importing anything.
                    return 1000;
            }
        }
        #endregion

        #region InsertTemplates
        void InsertTemplates()
        {
            // RememberArgState stays set for the whole loop and is reset once every file has been
            // processed.
            CommandTools.RememberArgState = true;
            foreach (TemplateItem ti in _templateItems)
            {
                // Each file gets its own write transaction. An import that throws stops the loop,
                // but files already committed stay imported.
                using (ITransaction trans = _app.WriteTransaction())
                {
                    switch (ti.Type)
                    {
                        case "ExternalTypeRepository":
                            _its.ImportTypeRepository(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "ExternalChannel":
                            _its.ImportChannel(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "ExternalPartner":
                            _its.ImportPartner(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "ExternalValueProvider":
                            _its.ImportValueProvider(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "ExternalLookupTableType":
                            _its.ImportLookupTableType(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "ExternalLookupTable":
                            _its.ImportLookupTable(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "ExternalMessageBox":
                            _its.ImportMessageBox(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "ExternalVarDef":
                            _its.ImportVarDef(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "Map":
                            _its.ImportMap(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "Job":
                            _its.ImportJob(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                        case "ExternalEventListerner":
                            _its.ImportEL(_n, ti.Filename, ImportExportRepository.Mode.Merge);
                            break;
                    }
                    trans.Commit();
                }
            }
            CommandTools.ResetRemenberArgState();
        }
        #endregion
    }
}
