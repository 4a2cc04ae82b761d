/*
 * Appends each received entity object to the file named by Filename. It uses the entity type's
 * default object writer, or an XML writer when none is configured. Any exception is logged and not
 * rethrown, and the log records whether the write succeeded.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;

using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib.Analyzers;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Jobs
{
	[Serializable, LazySerialize()]
	public class EntityObjectWriter : WorkflowBox
	{
		public EntityObjectWriter()
		{
		}
		
		[WorkflowMethod(typeof(EntityObjectHandler))]
		public void HandleEntitiyObject(object sender, EntityObjectArgs args)
		{
			lc.Enter("HandleEntityObject");
			WriteDocument(args.DocObject as MapObjectDocument, args.Document);
			lc.Leave();
		}

		private void WriteDocument(MapObjectDocument d, Document doc)
        {
            lc.LogInfo("EntityObjectWriter started");
            bool result = false;
			try
            {
                // FileMode.Append creates the file if needed and adds each object after the
                // existing content.
                FileStream st = new FileStream(_Filename, FileMode.Append, FileAccess.Write);
                IObjectWriter writer = Utils.GetConfiguredWriter(doc.EntityType.DefaultObjectWriter, st);
                if (writer == null)
                {
                    writer = new XmlObjectWriter();
                    writer.Initialize(st, null);
                }
                writer.WriteObject(d);
                st.Close();
                result = true;
            }
            catch (Exception _ex)
            {
                result = false;
                lc.LogException(_ex);
            }
            lc.Info("EntityObjectWriter done: {0}", result);
        }

		string _Filename = null;

		/// <summary>
		/// Created on first use with the filename current at that moment; later changes to Filename
		/// do not reach it.
		/// </summary>
		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if(_lc == null)
					_lc = Job.Environment.CreateLogContext("EntityObjectWriter", _Filename);
				return _lc;
			}
		}

        [NonSerialized]
		private LogContext _lc = null;
		public string Filename
		{
			set{ _Filename = value;}
			get{ return _Filename;}
		}

	}
}
