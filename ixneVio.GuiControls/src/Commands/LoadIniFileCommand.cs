/*
 * Creates trading partners from one or more INI files chosen by the user, adding them under the
 * first selected node. For each file, LoadIniFiles reads the Partner section and hands the values
 * to CreatePartner. CreatePartner skips names that already exist; otherwise it builds a partner
 * with an EDIFACT UNB address, an e-mail address, the node's default template and a channel found
 * by name, and returns a status line. OnExecute joins the status lines into one summary box. The
 * node and application are kept in fields so the helper methods can reach them during a run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Services.Commands;
using ixneVio.Api;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi;
using ixneVio.BaseLib;
namespace ixneVio.GuiControls.Commands
{
	// ===========================================================================
	public class LoadIniFileCommand : CoreCommand
	{

		//-----------------------------------------------------------------------
		static string _name = "LoadIniFiles";
		/// <summary>
		/// Target node for the current run; set in OnExecute before any file is read, and used by
		/// CreatePartner and GetChannel.
		/// </summary>
		private Node _n;
		private ixneVio.Data.Application _app;
		/// <summary>
		/// Counts status lines since the last line break. It is never reset at the start of
		/// OnExecute, so its value carries over into the next run on the same command instance.
		/// </summary>
		private int _importCounter;
		public override string Name { get { return _name; } }

		//-----------------------------------------------------------------------
		public LoadIniFileCommand(IMetaClass loadIniFileMetaClass):base(_name,loadIniFileMetaClass)
		{
		}

		//-----------------------------------------------------------------------
		
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;

			OpenFileDialog dialog = new OpenFileDialog();
			dialog.DefaultExt = "ini";
			dialog.Filter = "ini|*.ini";
			dialog.InitialDirectory = ".";
			dialog.Multiselect = true;
			dialog.RestoreDirectory = true;
			dialog.Title = "Select IniFiles";
			
			// Every selected file is read from this same section.
			string section = "Partner";
			string buff = null;

			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			(this.Application as ixneVio.Data.Application).AutoBeginChangeSet();

			_app = this.Application as ixneVio.Data.Application;
			
			if (_app == null)
			{
				throw new Exception("Could not reference the Application Object. ");
			}

			using (ITransaction trans = _app.WriteTransaction())
			{
				// Collect new values and write to BOB
				//
				foreach (object target in context.Targets)	// take only one.
				{
					_n = target as Node;

					if (_n == null)
					{
						throw new Exception("Could not reference the current TradingPartner-Node. ");
					}

					// An error in any file stops the remaining files, but the summary collected so
					// far is still shown and the transaction still commits.
					try
					{
						Cursor.Current = Cursors.WaitCursor;

						string inBuff = null;

						foreach (string fileLocation in dialog.FileNames)
						{
							inBuff = LoadIniFiles(fileLocation, section);

							// line break after every 3 partners
							if (_importCounter == 3)
							{
								buff += '\r'.ToString();
								_importCounter = 0;
							}
							buff += inBuff;

							_importCounter++;
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
					// buff is still null if the first file threw before anything was appended.
					MessageBox.Show(buff, "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;	// currently hardcoded to use only 1st target
				}
				trans.Commit();
			}
		}
		//-----------------------------------------------------------------------
		public override Image Image
		{
			get{ return new Bitmap(typeof(LoadIniFileCommand),"images.TemplateImportWizard.png"); }
		}

		//-----------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context)
		{
			if (!base.CanExecute(context))
				return false;

			foreach (object target in context.Targets)
			{
				if (target is ixneVio.Data.Node)
				{
					return true;
				}
				break;
			}
			return false;
		}

		/// <summary>
		/// Reads Name, TNr and RecvAdr from the section and splits RecvAdr on ':'. For example,
		/// 'A:B' gives GLN[0] = 'A' and GLN[1] = 'B'.
		/// </summary>
		private string LoadIniFiles(string fileLocation, string section)
		{
			string Name			= null;
			string TNr			= null;
			string [] GLN		= null;
			string retVal		= null;

			NameValueCollection buff	= ixneVio.BaseLib.FileTools.LoadIniFileSection(fileLocation, section);

			Name		= buff.Get("Name");
			TNr			= buff.Get("TNr");
			
			string buffGLN		= buff.Get("RecvAdr");
			GLN					= buffGLN.Split(':');
			
			retVal				= CreatePartner(Name, TNr, GLN);
			return retVal;
		}

		/// <summary>
		/// The duplicate check is an exact Name match in the node's TradingPartners, made with the
		/// untrimmed name. A match returns a message and creates nothing.
		/// </summary>
		private string CreatePartner(string Name, string TNr, string [] GLN)
		{	// check if partner already exists
			
			object obj	= null;	

			obj			= _n.Application.FindObject(_n.TradingPartners, "Name", Name);

			if (obj != null)
			{
				return  "Partner " + Name + " already exists.  ";
			}

			// create TP
			Partner tp				= _n.CreatePartner(PartnerType.TradingPartner);

			tp.Name					= Name.Trim();
			tp.TNr					= TNr.Trim();
			tp.GLN					= GLN[0].Trim();
			
			// create EdiAddress and set correct EdifactId-Type
			AddressBase adr			= tp.CreateAddress(AddressType.EdifactUNB);
			
			adr.Name				= Name.Trim();
			adr.IsDefault			= true;

			// A RecvAdr without ':' leaves GLN with one element, so setting Type throws; the empty
			// catch swallows that, and the address may keep only its Id.
			try
			{
				(adr.AddressView as EdifactUNBAddress).Id			= GLN[0].Trim();
				(adr.AddressView as EdifactUNBAddress).Type			= GLN[1].Trim();
			}
			catch
			{
			}

			//  create EmailAddress
			AddressBase mailAdr			= tp.CreateAddress(AddressType.EMail);
			
			mailAdr.Name					= Name.Trim();
			mailAdr.IsDefault				= true;

			(mailAdr.AddressView as EMailAddress).User						= TNr.Trim();
			(mailAdr.AddressView as EMailAddress).Domain					= "mail.partnergateway.example";

			// The template and channel are assigned only when found; otherwise this method leaves
			// them unset.
			if (_n.DefaultTemplatePartner != null)
			{
				tp.Template				= _n.DefaultTemplatePartner;
			}

			CoreChannel oChannel		= GetChannel("eGate.Send");

			if (oChannel != null)
			{
				tp.Channel				= oChannel;
			}
			return  "Partner " + Name + " created.  ";
		}
		
		/// <summary>
		/// Returns null when no object under the node's Channels has that exact name, or when the
		/// object found is not a CoreChannel.
		/// </summary>
		private CoreChannel GetChannel(string channelName)
		{
			CoreChannel oChannel	= null;

			oChannel				= _n.Application.FindObject(_n.Channels, "Name", channelName) as CoreChannel;

			return oChannel;
		}
	}
}
