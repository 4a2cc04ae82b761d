/*
 * Fills the first selected LookupTable from a semicolon-separated CSV file. Each row gives a key,
 * an optional description, an optional value-provider value and an optional value description.
 * GetLookupTableValues creates missing entries by key, fills empty descriptions, and links entries
 * to value-provider entries through AddValueProviderEntry. Whether missing provider entries are
 * created is asked once per run and remembered in _cv until OnExecute resets it. The rows are
 * written in a second write transaction, opened while OnExecute's transaction is still active.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Services.Commands;
using ixneVio.Api;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi;
namespace ixneVio.GuiControls.Commands
{
	// ===========================================================================
	public class LoadLookupTableValues: CoreCommand
	{
		//-----------------------------------------------------------------------
		private Node _n = null;
		private ixneVio.Data.Application _app = null;
		private LookupTable _lt = null;
		/// <summary>
		/// Starts at Ask. The first Yes or No answer fixes it to YesAll or NoAll for the rest of
		/// the file, and OnExecute's finally block sets it back to Ask.
		/// </summary>
		private CreateValues _cv = CreateValues.Ask;

		public enum CreateValues
		{
			YesAll = 1,
			NoAll = 2,
			Ask = 3
		}
		
		//-----------------------------------------------------------------------
		public LoadLookupTableValues(IMetaClass lookupTableMetaClass):base("LoadLookupTableValues", lookupTableMetaClass)
		{}
		//-----------------------------------------------------------------------
		public override string Name
		{
			get
			{
				return "LoadLookupTableValues old";
			}
		}

		//-----------------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation				= null;
			ITransaction trans		= null;
			string buff				= string.Empty;

			string fileName = FileTools.GetReadFileName("*.csv", "Select CSV-File");
			
			if (fileName == null)
			{
				return;
			}

			if (!this.Application.IsChangeSetActive)
				this.Application.BeginChangeSet();	// forced, not continued, take care!

			// The try sits inside the using block, so Commit still runs for this outer transaction
			// after an error has been shown.
			using (trans = this.Application.WriteTransaction())
			{
				try
				{
					// Collect new values and write to BOB
					//
					foreach (object target in context.Targets)	// take only one.
					{
						_lt = target as LookupTable;

						if (_lt == null)
						{
							throw new Exception("Could not reference current LookupTable-Object. ");
						}

						// The node is reached through the table's LookupTableType; if that is
						// null, this line throws and the catch below reports it.
						_n = _lt.LookupTableType.Node;

						if (_n == null)
						{
							throw new Exception("Could not reference current LookupTable-Node. ");
						}

						_app = this.Application as ixneVio.Data.Application;

						if (_app == null)
						{
							throw new Exception("Could not reference current Application-Object. ");
						}

						Cursor.Current = Cursors.WaitCursor;

						GetLookupTableValues(fileName);

						break;
					}	
					buff = "Load done. ";
					MessageBox.Show(buff, "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (Exception ex)
				{
					buff = ex.Message;
					MessageBox.Show(buff, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
					_cv = CreateValues.Ask;
				}

				trans.Commit();
			}
		}

		//-----------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context)
		{
			// Any target passes here; OnExecute rejects targets that are not a LookupTable.
			if (!base.CanExecute(context))
				return false;
			return true;
		}

		//-----------------------------------------------------------------------
		private void GetLookupTableValues(string loadFile)
		{
			string[] strA					= new string[4];

			// The file is decoded with the system default encoding.
			StreamReader sRd				= new StreamReader(loadFile, Encoding.Default);

			if (sRd == null)
			{
				throw new Exception("Could not initalize the StreamReaderEx-Object. ");
			}

			// Indexes the table's existing entries by Key, so a row for a known key updates that
			// entry instead of creating another one.
			Hashtable htEntry				= _app.GetHashtable(_lt.Entries, "Key");

			if (htEntry == null)
			{
				throw new Exception("Could not initalize the Hashtable-Object. ");
			}

			string sRow 						= sRd.ReadLine();
			string strDescr						= null;

			using (ITransaction trans = _app.WriteTransaction())
			{
				while (sRow != null)
				{
					// Example: 'K1;Desc;V1;ValDesc' gives key K1, entry description Desc, provider
					// value V1 and provider description ValDesc. A row with only 'K1' just makes
					// sure the entry exists.
					strA					= sRow.Split(';');

					// An empty first field throws and aborts all remaining rows.
					if (strA[0].Trim() == null || strA[0].Trim() == string.Empty)
					{
						throw new Exception("There is no value to add to the LookupTable, the csv-file has the wrong format. ");
					}

					LookupTableEntry lte	= htEntry[strA[0].Trim()] as LookupTableEntry;

					if (lte == null)
					{
						lte					= _lt.CreateEntry();	
						lte.LookupTable		= _lt;
						lte.Key				= strA[0].Trim();
						lte.LastRequested	= DateTime.Now.Date;

					}

					// A description is filled only when it is empty, null or "0", so an existing
					// description is never overwritten by this method.
					if (lte.Description == string.Empty || lte.Description == null || lte.Description == "0")
					{
						// A row holding only a key has no field 1 and leaves the description unset.
						if (strA.Length > 1)
						{ 
							if (strA[1].Trim() != null && strA[1].Trim() != string.Empty)
							{
								lte.Description	= strA[1].Trim();
							}
						}
					}
					
					// Provider linking happens only when the row has a third field, and that field
					// must then be non-empty.
					if (strA.Length > 2)
					{
						LookupTableValueProvider lvp = _lt.LookupTableType.ValueProvider;

						if (lvp == null)
						{
							throw new Exception("LookupTable has no ValuePrpvider referenced. ");
						}
						if (strA[2].Trim() == null || strA[2].Trim() == string.Empty)
						{
							throw new Exception("the csv-file has no ValueProviderEntry to add. ");
						}

						// The provider description comes from field 3 if present, otherwise from
						// field 1. If both are empty, strDescr keeps the value from an earlier
						// row, since it is declared outside the loop.
						if (strA.Length > 3 && strA[3].Trim() != null && strA[3].Trim() != string.Empty)
						{
							strDescr	=  strA[3].Trim();
						}
						else if (strA[1].Trim() != null && strA[1].Trim() != string.Empty)
						{
							strDescr	=  strA[1].Trim();
						}

						AddValueProviderEntry(lvp, strA[2].Trim(), strDescr, lte);

						if (!htEntry.ContainsKey(strA[0].Trim()))
						{
							if (strA[1].Trim() == null && strA[1].Trim() == string.Empty)
							{
								htEntry.Add(strA[0].Trim(), string.Empty);
							}
							else
							{
								htEntry.Add(strA[0].Trim(), strDescr);
							}
						}
					}			
					sRow					= sRd.ReadLine();
				}

				trans.Commit();
				sRd.Close();
			}
		}


		//-----------------------------------------------------------------------
		private void AddValueProviderEntry(LookupTableValueProvider lvp, string entry, string descr, LookupTableEntry lte)
		{
			// dr defaults to No, so under NoAll no prompt appears and the method returns, while
			// under YesAll the entry is still created.
			DialogResult dr							= DialogResult.No;
			LookupTableValueProviderEntry lvpe		= lvp.FindLookupEntry(entry);
			
			// When the value is missing under Ask, the user is prompted. Yes switches the run to
			// YesAll and creates the provider entry with the value and description; No switches to
			// NoAll and leaves the lookup entry unlinked.
			if (lvpe == null)
			{
				if (_cv == CreateValues.Ask)
				{
					dr								= MessageBox.Show("No ValueProviderEntry found. Should ValueProviderEntries be created? ", "ixneVio LoadLookupTableValues", MessageBoxButtons.YesNo);
				}
				if (dr == DialogResult.Yes || _cv == CreateValues.YesAll)
				{
					_cv								= CreateValues.YesAll;
					lvpe							= lvp.CreateEntry();
					lvpe.Val						= entry;
					if (descr != null && descr != string.Empty)
					{
						lvpe.Description			= descr;
					}
				}
				else if (dr == DialogResult.No || _cv == CreateValues.NoAll)
				{
					_cv								= CreateValues.NoAll;
					return;
				}
			}
			// Reached when the provider entry was found or just created; the lookup entry stores
			// both the provider entry and its Val.
			lte.ValueEntry							= lvpe;
			lte.Val									= lvpe.Val;
		}
	}
}
