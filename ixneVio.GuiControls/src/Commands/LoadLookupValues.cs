/*
 * Loads value-provider entries from a semicolon-separated CSV file into the first selected
 * LookupTableValueProvider. Each row needs at least three fields: field 2 is the value, optional
 * field 3 is its description, and fields 0 and 1 are ignored. Existing entries, found through a
 * hashtable keyed by Val, get their description updated. New values create entries, which are
 * added to the hashtable. OnExecute reports any error in a message box and still commits its
 * transaction.
 */
using System;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Services.Commands;
using ixneVio.Api;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ixneVio.GuiControls.Commands
{
	// ===========================================================================
    public class LoadLookupValues : CoreCommand
	{
		//-----------------------------------------------------------------------
		private static string _name = "LoadLookupValues old";

		private Node _n = null;
		private LookupTableValueProvider _vp = null;
		private ixneVio.Data.Application _app = null;

		//-----------------------------------------------------------------------
		public LoadLookupValues(IMetaClass valueProviderMetaClass)
			: base(_name, valueProviderMetaClass)
		{}

		//-----------------------------------------------------------------------
		public override string Name
		{
			get
			{
				return _name;
			}
		}

		//-----------------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			
			invocation = null;
			ITransaction trans = null;
			string buff = string.Empty;

			string fileName = FileTools.GetReadFileName("*.csv", "Select CSV-File");

			if (fileName == null)
			{
				return;
			}

			// Reuses an active change set and starts one only when none is open.
			if (!this.Application.IsChangeSetActive)
				this.Application.BeginChangeSet();	

			using (trans = this.Application.WriteTransaction())
			{
				try
				{
					foreach (object target in context.Targets)	// take only one.
					{
						_vp = target as LookupTableValueProvider;

						if (_vp == null)
						{
							throw new Exception("Could not reference current ValueProvider-Object. ");
						}

						// The node is taken from the provider; a provider without a node aborts
						// with an error.
						_n = _vp.Node;

						if (_n == null)
						{
							throw new Exception("Could not reference current ValueProvider-Node. ");
						}

						_app = this.Application as ixneVio.Data.Application;

						if (_app == null)
						{
							throw new Exception("Could not reference current Application-Object. ");
						}

						Cursor.Current = Cursors.WaitCursor;

						GetLookupValues(fileName);

						break;
					}
					buff = "Load done. ";
					MessageBox.Show(buff, "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (Exception ex)
				{
					buff = ex.Message;
					MessageBox.Show(buff, "ixneVio LoadLookupValues " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
				// Runs even after the catch has reported an error.
				trans.Commit();
			}
		}

		//-----------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context)
		{
			// Every target passes here; OnExecute rejects any that is not a
			// LookupTableValueProvider.
			if (!base.CanExecute(context))
				return false;
			return true;
		}

		//-----------------------------------------------------------------------
		public override Image Image
		{
			get { return new Bitmap(typeof(LoadLookupValues), "images.TemplateImportWizard.png"); }
		}

		//-----------------------------------------------------------------------
		private void GetLookupValues(string loadFile)
		{
			string[] strA						= new string[4];

			StreamReader sRd					= new StreamReader(loadFile, Encoding.Default);

			if (sRd == null)
			{
				throw new Exception("Could not initalize the StreamReaderEx-Object. ");
			}

			// Indexes existing entries by Val, so each row can be matched without searching the
			// collection.
			Hashtable htValueEntry				= _app.GetHashtable(_vp.Entries, "Val");

			if (htValueEntry == null)
			{
				throw new Exception("Could not initalize the Hashtable-Object. ");
			}

			string sRow 						= sRd.ReadLine();
			string strDescr						= string.Empty;
			
			using (ITransaction trans = _app.WriteTransaction())
			{
				while (sRow != null)
				{
					strA						= sRow.Split(';');

					// Example: 'a;b;V1;Text' is accepted with value V1 and description Text, while
					// 'a;V1' has only two fields and aborts the rest of the file.
					if (strA.Length < 3)
					{
						throw new Exception("csv-file has the wrong format. ");
					}
					if (strA[2].Trim() == null || strA[2].Trim() == string.Empty)
					{
						throw new Exception("There is no value to add to the ValueProvider, the csv-file has the wrong format. ");
					}

					LookupTableValueProviderEntry ltvpe = htValueEntry[strA[2].Trim()] as LookupTableValueProviderEntry;

					if (ltvpe != null)
					{
						// An existing entry changes only when field 3 is non-empty and differs, so
						// a row without a description keeps the old one.
						if (strA.Length > 3 && strA[3].Trim() != null && strA[3].Trim() != string.Empty)
						{
							if (ltvpe.Description != strA[3].Trim())
							{
								ltvpe.Description = strA[3].Trim();
							}
						}
					}
					else
					{
						ltvpe					= _vp.CreateEntry();
						ltvpe.Val				= strA[2].Trim();
						if (strA.Length > 3 && strA[3].Trim() != null && strA[3].Trim() != string.Empty)
						{
							// strDescr is not reset between rows; it is set here before it is
							// stored as this entry's description.
							strDescr	=  strA[3].Trim();
							ltvpe.Description	= strDescr;
						}

						// The index now holds the new entry, so a later row with the same value
						// finds it and updates it.
						if (!htValueEntry.ContainsKey(strA[2].Trim()))
						{
							htValueEntry.Add(strA[2].Trim(), ltvpe);
						}
					}
					sRow						= sRd.ReadLine();
				}

				// Reached only after every row was read; an exception skips this Commit and the
				// reader's Close.
				trans.Commit();
				sRd.Close();
			}
		}
	}
}
