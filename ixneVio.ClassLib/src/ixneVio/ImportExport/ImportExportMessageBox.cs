/*
 * Copies message boxes to and from an ExternalMessageBox dump. Export reads the boxes passed to
 * the list constructor inside a read transaction and stores type, name and the three filter
 * settings of each box. Import matches each dumped box by Name among the node's message boxes
 * through ImportExportHelpers.CheckIfObjectExists. It creates or updates the box inside one write
 * transaction that is committed after the last box.
 */
using System;
using System.Collections;
using ixneVio.Data;
using ixneVio.BaseLib;
using Quavito.Eva.Core;
using Quavito.Collections;
using System.Windows.Forms;

namespace ixneVio.ImportExport
{
	/// <summary>
	/// Export-/Import-Funktionen für MessageBoxen
	/// </summary>
	public class ImportExportMessageBox
	{		
		private ExternalMessageBox _emb;
		private ixneVio.Data.Application _app;
		private ixneVio.Data.Node _node;
		private ArrayList _alMBs;
		
		private ImportArgs _importEventArgs;
		private object _o;
		private DelImport _onObjectExists;
		public event ixneVio.ImportExport.DelImport OnObjectExists
		{
			add 
			{
				_onObjectExists = (ixneVio.ImportExport.DelImport)System.Delegate.Combine(_onObjectExists, value);
			}
			remove 
			{
				_onObjectExists = (ixneVio.ImportExport.DelImport)System.Delegate.Remove(_onObjectExists, value);
			}
		}
		private ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.Ask; //von ImportExportRepository

		public ImportExportMessageBox(ixneVio.Data.Application app)
		{
			_emb = new ExternalMessageBox();
			_node = app.Node;
			_app = app;
		}
		public ImportExportMessageBox(ixneVio.Data.Node n)
		{
			_emb = new ExternalMessageBox();
			_node = n;
			_app = n.Application;
		}
		/// <summary>
		/// Only this constructor sets the list ExportMessageBox reads, and it leaves _node unset,
		/// which import needs.
		/// </summary>
		public ImportExportMessageBox(System.Collections.ArrayList alMBs, ixneVio.Data.Application app)
		{
			_emb = new ExternalMessageBox();
			_alMBs = alMBs;
			_app = app;
		}
		
		/// <summary>
		/// Dump erzeugen
		/// </summary>
		/// <returns></returns>
		public ExternalMessageBox ExportMessageBox()
		{
			_emb.MessageBoxListe = new ArrayList();
			try
			{
				//für jedes Objekt der eben erzeugten Dump-Liste eine Export-Liste bilden
				using (ITransaction tr = _app.ReadTransaction())
				{
					MessageBoxDump mbd;
					ixneVio.Data.MessageBox mb;
					foreach(object o in _alMBs)
					{
						// Each element is taken as a MessageBox; any other type becomes null and
						// the next access throws.
						mb = o as ixneVio.Data.MessageBox;
						mbd = new MessageBoxDump();
						_emb.MessageBoxListe.Add(mbd);
						mbd.BoxType = mb.BoxType;
						mbd.Name = mb.Name;
						mbd.FilterMaxState = mb.FilterMaxState;
						mbd.FilterMinTaskState = mb.FilterMinTaskState;
						mbd.FilterNewerThanMinutes = mb.FilterNewerThanMinutes;
					}
				}
			}
			catch(Exception ex)
			{
				// Failures are rethrown as plain Exceptions carrying only the original message.
				throw new Exception(ex.Message);
			}
			return _emb;
		}
		/// <summary>
		/// Dump einlesen
		/// </summary>
		/// <param name="emb"></param>
		public void ImportMessageBox(ExternalMessageBox emb)
		{
			bool b = false;
			if(emb == null) 
			{
				return;
			}

			try
			{
				using (ITransaction tr = _app.WriteTransaction())
				{
					ixneVio.Data.MessageBox mb;
					foreach(MessageBoxDump mbd in emb.MessageBoxListe)
					{
						_o = null;
						b = ImportExportHelpers.CheckIfObjectExists(_node.MessageBoxes, "Name", mbd.Name, _app, ref _o, ref _importEventArgs, ref _importMode, ref _onObjectExists, this);
						// A new name is always imported; an existing box is overwritten only when
						// the mode is not NeverOverwrite and the last answer was not No.
						if(!b || _importMode != ImportExportRepository.Mode.NeverOverwrite && !_importEventArgs.No)
						{
							mb = _o as ixneVio.Data.MessageBox;
							if(mb == null) 
							{
								mb = _node.CreateMessageBox();
							}
							mb.BoxType = mbd.BoxType;
							mb.Name = mbd.Name;
							mb.FilterMaxState = mbd.FilterMaxState;
							mb.FilterMinTaskState = mbd.FilterMinTaskState;
							mb.FilterNewerThanMinutes = mbd.FilterNewerThanMinutes;
						}
					}
					tr.Commit();
				}//tr
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		/// <summary>
		/// Returns true when FindObject finds a channel of the node whose MessageBox field holds
		/// this message box.
		/// </summary>
		private bool CheckMessageBoxInChannel(object MBObject)
		{
			ixneVio.Data.CoreChannel cCh = _app.FindObject(_node.Channels, "MessageBox", MBObject as ixneVio.Data.MessageBox) as ixneVio.Data.CoreChannel;
			if(cCh != null) 
			{
				return true;
			}
			return false;
		}
	}
}
