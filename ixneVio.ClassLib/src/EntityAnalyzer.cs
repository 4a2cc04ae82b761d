/*
 * Turns the attachments of each unanalyzed input message into stored Interchange and Document
 * records and links them to partners. For every message, Run copies the attachments under a read
 * transaction and deletes their existing interchanges in one write transaction, then analyzes them
 * in a second. FindRecognizer picks a FileTypeRecognizer from the first bytes of the attachment.
 * AnalyseContent tries that recognizer's analyzers and walks the node stream of the one that
 * succeeds, and ConnectPartners with FindPartner resolves own location and trading partner per
 * interchange. Recognizers, accessible entity types and resolved entity types are loaded lazily
 * and cached on the instance for later messages.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using ixneVio.Api;
using ixneVio.ClassLib;
using ixneVio.Data;
using Quavito.Eva.Core;

using ixneVio.ClassLib.Analyzers;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib
{
	[Serializable]
	public class EntityAnalyzer:JobStep
	{
		/// <summary>
		/// Upper bound on bytes sampled from each attachment for recognition; masks and recognizer
		/// checks never see content beyond it.
		/// </summary>
		[NonSerialized()]
		static int MaxAnalyzerLine = 16384;

		[NonSerialized()]
		private LogContext	_logContext;
		
		// config

		private	bool						_searchParentRepositories;
		private bool						_switchSenderRecipient;
		private PartnerConnectionHandling	_tradingPartnerConnectionHandling;

		// runtime
		private ArrayList				_recognizerList;
		/// <summary>
		/// Maps "Direction:TypeName#SubType" keys to resolved EntityType objects; only successful
		/// lookups are stored.
		/// </summary>
		private Hashtable				_entityTypeCache;
		[NonSerialized()]
		private ArrayList				_accessableTypes;

		[Description("Obsolete. Use published parent repositories instead!")]
		public bool SearchParentRepositories
		{
			get
			{
				return(_searchParentRepositories);
			}
			set
			{
				_searchParentRepositories = value;
			}
		}

		[Description("In some cases, sender and recipient recognition must be switched")]
		public bool SwitchSenderAndRecipient
		{
			get
			{
				return(_switchSenderRecipient);
			}
			set
			{
				_switchSenderRecipient = value;
			}
		}

		[Description("If two TradingPartners with different GLN use the same communication address a extended Partner Analyse should be used in order to select the correct Communication Address for the TradingPartner. \nDefault: Use the default way to conect the TradingPartner \nExtended: Use extended TradingPartner connection handling. \nInterchangePartner: Connect the InterchangePartnerAddress ")]
		public PartnerConnectionHandling TradingPartnerConnectionHandling
		{
			get
			{
				return(_tradingPartnerConnectionHandling);
			}
			set
			{
				_tradingPartnerConnectionHandling = value;
			}
		}

		public override ActionState Run()
		{
			_logContext	= Job.Environment.CreateLogContext("EntityAnalyzer","AnalyseMessages");

			if (SwitchSenderAndRecipient)
			{
				_logContext.Info("Sender / Recipient switching is activated!"); 
			}
			for(int cnt = 0; cnt < Job.InputMessages.Count; cnt++)
			{
				Data.Message m = Job.InputMessages[cnt] as Data.Message;
				ArrayList myAttachments = new ArrayList();
				#region 1. Get the Message Attachments
				using(App.ReadTransaction())
				{
					
					// Check if already analyzed
					// ----------------------------------------------------------
					if (m.Analyzed)
					{
						_logContext.LogTrace("Message {0} is already analyzed; skipping.",m.Id);
						// Continuing leaves the using block, so the read transaction is disposed
						// before the next message.
						continue;
					}
					
					// Attachments are copied so the later write transactions work on a fixed list.
					myAttachments.AddRange(m.Attachments);
				} // using read trans;
				#endregion

				// Delete existing Interchanges in this Message (if it was analyzed before)
				#region 2. Delete existing Referencing Interchanges in Messages
				using(ITransaction at = App.WriteTransaction())
				{
					foreach(Data.Attachment attch in myAttachments)
					{
						if (attch.Interchanges.Count > 0)
						{
							foreach(Interchange ic in attch.Interchanges)
							{
								// Removes interchanges from an earlier analysis so a rerun does
								// not add a second set; this transaction commits on its own, so
								// the deletion stays even if analysis below fails.
								App.DeleteInstance(ic);
							}
						}
					}
					at.Commit();
				}
				#endregion

				// Now analyse the message
				#region 3. Analyse unreferencing Interchanges
				using(ITransaction analyzerTrans = App.WriteTransaction())
				{
					try
					{								
						foreach(Attachment attch in myAttachments)
						{
							_logContext.LogTrace("Opening Message {0}, Attachment {1}",m.Id,attch.Id);
							Stream attchStream = attch.OpenReadStream();
							try
							{
								// 1. Find Reognizer
								// -----------------
								FileTypeRecognizer rr = FindRecognizer(attch,attchStream);
								if (rr == null)
								{
									_logContext.Warning("No recognizer found");
								}
								else if (!AnalyseContent(attch,rr,attchStream))
								{
									_logContext.Warning("Content could not be analysed");
								}
							}
							catch(Exception exc)
							{
								// A failure on one attachment records a task on the message and
								// moves on; the stream is still closed after the catch.
								_logContext.Exception(exc);
								Job.Environment.AddTask(ixneVio.Api.TaskMessage.UnableToAnalyseContent,exc.Message,m,m);
							}
							attchStream.Close();
						} // loop attachments

						// set that the message is analysed
						// ( this can be inheriden and overwritten in derived classes)
						if (m.TaskState < Api.TaskMessage.ErrorStart)
						{
							// Analyzed is only set while the message's TaskState is below
							// ErrorStart, so a message in the error range stays unanalyzed and is
							// processed again on a later run.
							m.Analyzed = true;
						}
					} // try
					catch(Exception exc)
					{
						_logContext.Exception(exc);
						Job.Environment.AddTask(ixneVio.Api.TaskMessage.UnableToAnalyseContent,exc.Message,m,m);
					}
					// Commits even after an exception, keeping whatever interchanges and documents
					// were created before the failure.
					analyzerTrans.Commit();
				} // using analyser trans
				#endregion
			
			} // foreach messages
			return(ActionState.Ok);
		} // Run

		private void InitializeRecognizers()
		{
			_recognizerList = new ArrayList();
			// Loaded once per instance; later changes to the node's recognizers are not picked up
			// by this instance.
			_recognizerList.AddRange(App.Node.GetAccessableRecognizers());
		} // InitializeRecognizers

		private FileTypeRecognizer FindRecognizer(Attachment attch,Stream s)
		{
			byte[] buffer = new byte[MaxAnalyzerLine];
			// A single Read may return fewer bytes than the stream holds; only what it returns is
			// sampled.
			int read = s.Read(buffer,0,buffer.Length);
			if (read == 0)
			{
				return null;
			}
			Encoding defaultEncoding = Encoding.Default;
			// Decoded with the system default encoding for mask matching, regardless of the
			// recognizer's own encoding.
			string content = defaultEncoding.GetString(buffer,0,read);
			if (_recognizerList == null)
			{
				InitializeRecognizers();
			}
			// Recognizers are tried in list order and the first that passes every check wins.
			foreach(FileTypeRecognizer ftr in _recognizerList)
			{
				// A recognizer qualifies when it is active, set for the message's direction, and
				// both its file mask and its match string accept; e.g. FileMask "\.edi$" accepts
				// "order.edi".
				if (ftr.Active && ftr.Direction == attch.Message.Direction && CheckFileMask(ftr.FileMask,attch.Filename) && CheckMatchString(ftr.MatchString,content))
				{
					IFileTypeRecognizer recognizer = ftr.GetRecognizerInstance() as IFileTypeRecognizer;
					// Without a code instance, the definition is accepted on the mask checks
					// alone.
					if (recognizer != null)
					{
						if (recognizer.WantsString)
						{
							string text = content;
							Encoding enc = ftr.GetEncoding();
							// Re-decodes the same bytes only when the recognizer declares an
							// encoding other than the default.
							if ((enc != null)&&(enc != defaultEncoding))
							{
								text = enc.GetString(buffer,0,read);
							}
							if (!recognizer.CheckString(text))
							{
								continue;
							}
						}
						else if (!recognizer.CheckBytes(buffer))
						{
							// A rejected code check moves on to the next recognizer instead of
							// returning null.
							continue;
						}
					}
					return ftr;
				}
			} // foreach recognizer
			return null;
		} // FindRecognizer

		private bool CheckFileMask(string mask,string fileName)
		{
			// Null, empty or "*" accept every file name; any other mask is a regular expression,
			// not a wildcard pattern, and matches anywhere in the name unless anchored.
			if ((mask == null)||(mask == "*")||(mask == string.Empty))
			{
				return true;
			}
			if (fileName == null)
			{
				// A missing file name is matched as an empty string, so e.g. mask "^$" accepts it.
				fileName = string.Empty;
			}
			if (Regex.IsMatch(fileName,mask))
			{
				return true;
			}
			return false;
		} // CheckFileMask

		private bool CheckMatchString(string mask,string input)
		{
			// An empty match string accepts any content; otherwise the regular expression is
			// searched within the decoded sample.
			if ((mask == null)||(mask == string.Empty))
			{
				return true;
			}
			if (Regex.IsMatch(input,mask))
			{
				return true;
			}
			return false;
		} // CheckMatchString

		private Type[] GetAnalyzerTypes(Data.EntityAnalyzer analyzerDef)
		{
			ArrayList types = new ArrayList();
			foreach(EntityType et in analyzerDef.Types)
			{
				Type t = et.GetEntitySystemType();
				if (t == null)
				{
					// An unloadable type aborts analysis of this attachment; the exception reaches
					// the per-attachment catch in Run.
					throw new Exception("Unable to load Type Info for " + et.EntityTypeName);
				}
				types.Add(t);
			}
			return types.ToArray(typeof(Type)) as Type[];
		} // GetAnalyzerTypes

		private bool AnalyseContent(Attachment attachment,FileTypeRecognizer recognizerDef,Stream s)
		{
			IEntityAnalyzer analyzer = null;
			foreach(Data.EntityAnalyzer analyzerDef in recognizerDef.Analyzers)
			{
				// Each candidate analyzer starts from the beginning of the stream, since a
				// previous candidate may have consumed part of it.
				s.Seek(0,SeekOrigin.Begin);
				analyzer = analyzerDef.GetAnalyzerrInstance() as IEntityAnalyzer;
				// Picks the Initialize overload by interface: data-bound analyzers get their
				// definition, typed analyzers get a configured reader plus the definition's system
				// types, and any other analyzer gets only the stream.
				if (analyzer is IDataBoundEntityAnalyzer)
				{
					((IDataBoundEntityAnalyzer)analyzer).Initialize(analyzerDef,s);
				}
				else if (analyzer is ITypedEntityAnalyzer)
				{
					IObjectReader reader = Utils.GetConfiguredReader(analyzerDef.CoreObjectReader,s);
					Type[] types = GetAnalyzerTypes(analyzerDef);
					((ITypedEntityAnalyzer)analyzer).Initialize(reader,types);
				}
				else
				{
					analyzer.Initialize(s);
				}
				// The first analyzer that yields at least one node wins and is recorded on the
				// attachment; the remaining definitions are not tried.
				if (!analyzer.ReadNext())
				{
					analyzer = null;
				}
				else
				{
					attachment.EntityAnalyzer = analyzerDef;
					break;
				}
			} // foreach analyzer
			if (analyzer == null)
			{
				return false;
			}

			Interchange ic = null;
			Data.Document doc = null;
			// do-while, because ReadNext above has already positioned the analyzer on its first
			// node.
			do
			{
				switch(analyzer.Current.NodeType)
				{
					case EntityNodeType.Interchange:
						IEntityInterchange apiIc = analyzer.Current as IEntityInterchange;
						ic = attachment.CreateInterchange();
						ic.EdiSender	= apiIc.Sender.Uri;
						ic.EdiRecipient	= apiIc.Recipient.Uri;
						ic.EdiReference	= apiIc.Reference;
						ic.RawContent	= apiIc.RawContent;
						// Provisional partner and location taken from the message; ConnectPartners
						// replaces both when partner identification is configured.
						ic.Partner		= attachment.Message.Partner;
						ic.OwnLocation	= attachment.Message.OwnLocation;
						ic.StartOffset	= apiIc.Offset;
						if (attachment.EntityAnalyzer.PartnerIdentification != PartnerIdentificationType.None)
						{
							ConnectPartners(ic,apiIc,attachment.EntityAnalyzer.PartnerIdentification);
						}
						_logContext.LogTrace("Added Interchange {0}: {1} / {2}",ic.EdiReference,ic.EdiSender,ic.EdiRecipient);
						break; // case Interchange
					case EntityNodeType.Document:
						IEntityDocument apiDoc = analyzer.Current as IEntityDocument;
						// Documents attach to the most recent interchange; a document node before
						// any interchange node throws, and Run records that as a task.
						if (ic == null)
						{
							throw new Exception("messgae without interchange");
						}
						doc = ic.CreateDocument();
						doc.DocNumber		= apiDoc.DocNumber;
						// Stored as text using the value's default ToString formatting.
						doc.DocDate			= apiDoc.DocDate.ToString();
						doc.DocType			= apiDoc.DocType;
						doc.DocSubType		= apiDoc.DocSubType;
						doc.CommunicationId	= apiDoc.Reference;
						doc.StartOffset		= apiDoc.Offset;
						// Looked up by direction, type name and sub type; a null result is only
						// logged, not treated as a failure.
						doc.EntityType		= FindEntityType(doc.Message.Direction,apiDoc.TypeName,apiDoc.DocSubType);
						if (doc.EntityType == null)
						{
							_logContext.Warning("No such EntityType: {0}",apiDoc.TypeName);
						}
						_logContext.LogTrace("Added Document {1} [{0}] in Interchange {2}",doc.CommunicationId,doc.DocNumber,doc.Interchange.EdiReference);
						break;
				}
			} while(analyzer.ReadNext());
			return true;
		} // AnalyseContent

		private EntityType FindEntityType(MessageDirection dir,string typeName,string subType)
		{
			// Example key for an inbound ORDERS document without a sub type: "Inbound:ORDERS#".
			string key = dir.ToString() + ":" + typeName + "#" + subType;
			EntityType et = null;
			if (_entityTypeCache == null)
			{
				// A fresh cache is empty, so the cache lookup is skipped on first use.
				_entityTypeCache = new Hashtable();
			}
			else
			{
				et = _entityTypeCache[key] as EntityType;
				if (et != null)
				{
					return et;
				}
			}
			// Failed lookups are not cached, so an unknown type is searched again every time.
			et = FindEntityType(App.Node,dir,typeName,subType);
			if (et != null)
			{
				_entityTypeCache[key] = et;
				return et;
			}
			return null;
		} // FindEntityType

		private EntityType FindEntityType(Node n,MessageDirection dir,string typeName,string subType)
		{
			EntityType result = null;
			if (_accessableTypes == null)
			{
				_accessableTypes = new ArrayList(n.GetAccessableTypes());
			}
			foreach(EntityType et in _accessableTypes)
			{
				// Every name match overwrites result, but the loop stops only on a sub type match
				// or when no sub type was given; e.g. with name matches of sub types X then Y and
				// a requested Z, the Y entry is returned.
				if (et.EntityTypeName == typeName)
				{
					result = et;
					if ((subType == null)||(subType == string.Empty)||(et.DocumentSubType == subType))
					{
						break;
					}
				}
			}
			return result;
		} // FindEntityType

		private void ConnectPartners(Interchange ic,IEntityInterchange ei,PartnerIdentificationType pit)
		{
			string switchInfo = string.Empty;
			if (SwitchSenderAndRecipient)
			{
				switchInfo = "\r\nSender-Recipient switching is enabled";
			}
			// Inbound: the recipient is the own side and the sender the partner; outbound reverses
			// this, and the switch option reverses it again, so outbound with switching treats the
			// recipient as own.
			IInterchangeAddress ownAddress		= ei.Recipient;
			IInterchangeAddress partnerAddress	= ei.Sender;
			if (ic.Attachment.Message.Direction == MessageDirection.Outbound)
			{
				ownAddress		= ei.Sender;
				partnerAddress	= ei.Recipient;
			}
			if (SwitchSenderAndRecipient)
			{
				IInterchangeAddress tmp = ownAddress;
				ownAddress		= partnerAddress;
				partnerAddress	= tmp;
			}
			PartnerIdentificationType ownPit = pit;
			// The own location may use a separate identification method from the trading partner.
			if (ic.Attachment.EntityAnalyzer.UseDifferentIdentificationForSystemPartner)
			{
				ownPit = ic.Attachment.EntityAnalyzer.SystemPartnerIdentification;
			}
			Partner ownLocation	= FindPartner(PartnerType.SystemPartner,ownAddress.Type,ownAddress.Uri,ownPit,ic);
			Partner partner		= FindPartner(PartnerType.TradingPartner,partnerAddress.Type,partnerAddress.Uri,pit,ic);
			// A missing own location is reported only when an identification method was set for
			// it; a missing partner is always reported.
			if ((ownLocation == null)&&(ownPit != PartnerIdentificationType.None))
			{
				Job.Environment.AddTask(TaskMessage.CannotFindLocation,ownPit.ToString() + ": " + ownAddress.Uri + " [" + ownAddress.Type.ToString() + "]" + switchInfo,ic,ic);
			}
			if (partner == null)
			{
				Job.Environment.AddTask(TaskMessage.CannotFindPartner,pit.ToString() + ": " + partnerAddress.Uri + " [" + partnerAddress.Type.ToString() + "]" + switchInfo,ic,ic);
			}
			// Overwrites the provisional values set in AnalyseContent, even with null.
			ic.Partner		= partner;
			ic.OwnLocation	= ownLocation;
			Data.Message msg = ic.Attachment.Message;
			switch(_tradingPartnerConnectionHandling)
			{
				// Default only fills an empty message partner, so the first interchange with a
				// resolved partner decides it.
				case PartnerConnectionHandling.Default:
					if (msg.Partner == null)
					{
						msg.Partner = partner;
					}
					break;
				case PartnerConnectionHandling.Extended:
					// Extended keeps a different existing message partner unless the new partner
					// owns an address equal to the message's communication address and type, which
					// is the sender for inbound and the receiver for outbound.
					if ((msg.Partner != null)&&(msg.Partner != partner))
					{
						AddressType comAddressType = msg.ComAddressType;
						string comAddress = null;
						if (msg.Direction == MessageDirection.Inbound)
						{
							comAddress = msg.ComSender;
						}
						else if (msg.Direction == MessageDirection.Outbound)
						{
							comAddress = msg.ComReceiver;
						}
						// A missing interchange partner keeps the existing message partner.
						if (partner != null)
						foreach(AddressBase ab in partner.Addresses)
						{
							if ((ab.AddressType == comAddressType)&&(ab.Address == comAddress))
							{
								msg.Partner = partner;
								break;
							}
						}
					}
					else
					{
						// Reached when the message has no partner yet or already has this one.
						msg.Partner = partner;
					}
					break;
				case PartnerConnectionHandling.InterchangePartner:
					// Every interchange overwrites the message partner, so the last one processed
					// decides.
					msg.Partner = partner;
					break;
			}
			// The own location only fills an empty value.
			if (msg.OwnLocation == null)
			{
				msg.OwnLocation = ownLocation;
			}
		} // ConnectPartners

		private Partner FindPartner(PartnerType pt,AddressType at,string uri,PartnerIdentificationType pit,Interchange ic)
		{
			Partner result = null;
			Quavito.Eva.Core.Persistence.Query q = null;
			Quavito.Collections.IReadSet set = null;
			// Each identification method resolves differently; a method not listed here, such as
			// None, leaves the result null.
			switch(pit)
			{
				case PartnerIdentificationType.ByInterchangeAddress:
					q = App.CreateQuery(typeof(AddressBase));
					// Addresses on this node with the given uri, and with the given type when it
					// is not None; the first whose partner has the requested type wins.
					q.Criterion = q.Field("Node") == App.Node & q.Field("Uri") == uri;
					if (at != AddressType.None)
					{
						q.Criterion &= q.Field("AddressType") == at;
					}
					set = q.Execute();
					foreach(AddressBase ab in set)
					{
						if (ab.Partner.Type == pt)
						{
							result = ab.Partner;
							break;
						}
					}
					break;
				case PartnerIdentificationType.ByGlobalIdentificationNumber:
					result = App.Node.FindPartnerByGLN(pt,uri);
					break;
				case PartnerIdentificationType.ByTeilnehmerNummer:
					q = App.CreateQuery(typeof(Partner));
					q.Criterion = q.Field("Node") == App.Node;
					q.Criterion &= q.Field("Type") == pt;
					q.Criterion &= q.Field("TNr") == uri;
					set = q.Execute();
					if (set.Count > 0)
					{
						// With several matches, the first in query order is taken.
						result = set[0] as Partner;
					}
					break;
				case PartnerIdentificationType.ByBackendReference:
					result = App.Node.FindPartnerByBackendReference(pt,uri);
					break;
				case PartnerIdentificationType.SetToDefaultSystemPartner:
					result = App.Node.DefaultSystemPartner;
					break;
				case PartnerIdentificationType.SetToMessageCommunicationPartner:
					// Reuses what the message already carries instead of looking anything up.
					if (pt == PartnerType.SystemPartner)
					{
						result = ic.Attachment.Message.OwnLocation;
					}
					else
					{
						result = ic.Attachment.Message.Partner;
					}
					break;
			}
			return result;
		} // FindPartner
	}
}
