/*
 * Copies partners between the persistence store and ExternalPartner dump objects, in both
 * directions. Export runs inside a read transaction and builds one PartnerDump per partner, with
 * nested address, type set, location, lookup and variable dumps, storing related objects by name.
 * Import runs inside a write transaction and, for each dump, asks
 * ImportExportHelpers.CheckIfObjectExists about a partner of the same name. Depending on the
 * answer it creates or updates the partner and its children, turning stored names back into
 * objects on the node. The fields _o, _importEventArgs, _importMode and w are filled or changed by
 * that helper through ref, and ImportParnerData reads _o afterwards, so these calls must stay in
 * this order.
 */
using System;
using System.Collections;
using Quavito.Eva.Core.Persistence;
using Exception = System.Exception;
using ixneVio.Data;
namespace ixneVio.ImportExport
{
	#region ImportExportPartner
	public class ImportExportPartner
	{
		/// <summary>
		/// Holds the OnObjectExists subscribers; it is handed by ref to CheckIfObjectExists
		/// together with this instance.
		/// </summary>
		private DelImport w;
		private ArrayList _alPs;
		private bool _automaticInstall;
		private ExternalPartner _ep;
		private Partner _p;
		private ixneVio.Data.Application _app;
		private Node _node ;
		private ImportArgs _importEventArgs;
		/// <summary>
		/// Set by CheckIfObjectExists through ref; when it holds a Partner, ImportParnerData
		/// updates that partner instead of creating a new one.
		/// </summary>
		private object _o;
		public event DelImport OnObjectExists
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { w += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { w -= value; }
		}
		/// <summary>
		/// Starts as Ask and is passed by ref, so a choice made for one dump carries over to the
		/// later dumps of the same import.
		/// </summary>
		private ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.Ask;
		
		public ImportExportPartner(ixneVio.Data.Application app)
		{
			_ep = new ExternalPartner();
			_node = app.Node;
			_app = app;
		}

		/// <summary>
		/// Only the constructors taking an application, a Partner or a Node set _node, which import
		/// needs; ExportPartner needs _alPs, which only the list constructor sets.
		/// </summary>
		public ImportExportPartner(object obj)
		{
			_ep = new ExternalPartner();
			// Compares exact runtime types, so an instance of a subclass of Partner or Node
			// matches neither branch and leaves _node and _app null.
			if(obj.GetType() == typeof(Partner))
			{
				Partner p = obj as Partner;
				_node = p.Node;
				_app = p.Application;
				_p = p;
			}
			else if(obj.GetType() == typeof(Node))
			{
				Node n = obj as Node;
				_node = n;
				_app = n.Application;
			}
		}

		public ImportExportPartner(ArrayList alPs, ixneVio.Data.Application app)
		{
			_ep = new ExternalPartner();
			_alPs = alPs;
			_app = app;
		}

		#region export
		public ExternalPartner ExportPartner()
		{
			// Replaces the list on every call, so repeated exports return the same ExternalPartner
			// holding only the latest partners.
			_ep.PartnerListe = new ArrayList();
			try
			{
				using (Quavito.Eva.Core.ITransaction trans = _app.ReadTransaction())
				{
					// Each entry is cast with as, so an element that is not a Partner gives a null
					// p and fails on the first property read.
					foreach(object o in _alPs)
					{
						Partner p = o as Partner;
						PartnerDump pd = new PartnerDump();
						pd.AdressListe = new ArrayList();
						pd.TypeSetListe = new ArrayList();
						pd.LocationListe = new ArrayList();
						_ep.PartnerListe.Add(pd);
						pd.Name = p.Name;
						pd.Type = p.Type;
						pd.TNr = p.TNr;
						pd.Memo = p.Memo;
						pd.GLN = p.GLN;
						pd.LastReceivedDocumentReference = p.LastReceivedDocumentReference;
						pd.LastReceivedInterchangeReference = p.LastReceivedInterchangeReference;
						pd.LastSentDocumentReference = p.LastSentDocumentReference;
						pd.LastSentInterchangeReference = p.LastSentInterchangeReference;
						if (p.Channel != null) pd.ChannelName = p.Channel.Name;
						// The partner's backend reference is exported as ToString text, whereas a
						// location's uses its Val.
						if (p.BackendReference != null) pd.BackendReferenceName = p.BackendReference.ToString();
						if (p.Containerizer != null) pd.ContainerizerName = p.Containerizer.Name;
						if (p.Template != null) pd.TemplateName = p.Template.Name;
						ExportPartnerAdress(p, pd);
						ExportTypeSet(p, pd);
						ExportLocation(p, pd);
					}
				}
			}
			catch (Exception ex)
			{
				// Only the message is kept; the original exception type and stack trace are not
				// carried into the new exception.
				throw new Exception(ex.Message);
			}
			return _ep;
		}
		private void ExportPartnerAdress(Partner p, PartnerDump pd)
		{
			foreach(AddressBase a in p.Addresses)
			{
				AdressDump ad = new AdressDump();
				pd.AdressListe.Add(ad);
				ad.Name = a.Name;
				ad.AdressType = a.AddressType;
				ad.Uri = a.Uri;
				ad.IsDeault = a.IsDefault;
				ad.CompressionMode = a.CompressionMode;
				ad.PartnerName = p.Name;
			}
		}

		private void ExportTypeSet(Partner p, PartnerDump pd)
		{
			foreach(TypeSet t in p.TypeSets)
			{
				TypeSetDump tsd = new TypeSetDump();
				pd.TypeSetListe.Add(tsd);
				if (t.CoreChannel != null) tsd.ChannelName = t.CoreChannel.Name;
				if (t.EntityContainerizer != null) tsd.ContainerizerName = t.EntityContainerizer.Name;
				tsd.Direction = t.Direction;
				if (t.Type != null) tsd.TypeName = t.Type.Name;
				if (t.Mapping != null) tsd.MappingName = t.Mapping.Name;
				tsd.PartnerName = p.Name;
			}
		}

		private void ExportLocation(Partner p, PartnerDump pd)
		{
			foreach(Location l in p.Locations)
			{
				LocationDump ld = new LocationDump();
				ld.LocationLookupListe = new ArrayList();
				ld.VariableInstanceListe = new ArrayList();
				ld.IsMainLocation = false;
				pd.LocationListe.Add(ld);
				ld.Type = l.Type;
				ld.City = l.City ;
				ld.Country = l.Country;
				ld.GLN = l.GLN;
				ld.Name = l.Name;
				ld.Name2 = l.Name2;
				ld.PartnerName = l.Partner.Name;
				ld.Street = l.Street;
				ld.Street2 = l.Street2;
				ld.Type = l.Type;
				ld.ZipCode = l.ZipCode;
				// Flags every location whose GLN equals the main location's GLN; two locations
				// sharing that GLN would both be marked as main.
				if(p.MainLocation.GLN == l.GLN) ld.IsMainLocation = true;
				if(l.BackendReference != null) ld.BackendReference = l.BackendReference.Val;
				ExportLocationLookup(l, ld);
				ExportVariableInstance(l, ld);
			}
		}

		private void ExportLocationLookup(Location location, LocationDump ld)
		{
			foreach(LocationLookup l in location.Lookups)
			{
				LocationLookupDump lld = new LocationLookupDump();
				ld.LocationLookupListe.Add(lld);
				// Records the owning location's name, not the name of l.Location.
				if(l.Location != null) lld.LocationName = location.Name;
				if(l.Table != null) lld.LookupTableName = l.Table.Name;
				if(l.TableType != null) lld.LookupTableTypeName = l.TableType.Name;
				lld.Enabled = l.Enabled;
				lld.ValueRequired = l.ValueRequired;
				lld.AddNewKeys = l.AddNewKeys;
			}
		}

		private void ExportVariableInstance(Location location, LocationDump ld)
		{
			foreach(VariableInstance v in location.VariableInstances)
			{
				VariableInstanceDump vid = new VariableInstanceDump();
				ld.VariableInstanceListe.Add(vid);
				vid.VariableName = v.VariableName;
				vid.VariableDescription = v.VariableDescription;
				vid.Value = v.Value;
			}
		}
		#endregion

		#region import
		public void ImportPartner(ExternalPartner ep)
		{
			bool exist = false;
			Quavito.Collections.IReadSet rs = null;
			// A null dump or list returns before any write transaction is opened.
			if(ep == null || ep.PartnerListe == null) return;
			try
			{
				using (Quavito.Eva.Core.ITransaction trans = _app.WriteTransaction())
				{
					foreach(PartnerDump pd in ep.PartnerListe)
					{
						// Chooses the set searched for a same-named partner; a type not listed
						// here keeps the set chosen for the previous dump, or null for the first.
						switch (pd.Type)
						{
							case ixneVio.Api.PartnerType.Template :
								rs = _node.TemplatePartners;
								break;
							case ixneVio.Api.PartnerType.SystemPartner :
								rs = _node.SystemPartners;
								break;
							case ixneVio.Api.PartnerType.TradingPartner :
								rs = _node.TradingPartners;
								break;
						}
						exist = ImportExportHelpers.CheckIfObjectExists(rs, "Name", pd.Name, _app, ref _o,  ref _importEventArgs, ref _importMode, ref w, this);
						// Imports when no match exists, or when the mode is not NeverOverwrite and
						// the user did not answer No; for example, an existing partner with mode
						// Ask and No set is skipped.
						if(!exist || (_importMode != ImportExportRepository.Mode.NeverOverwrite && !_importEventArgs.No))
						{
							ImportParnerData(pd, ep);
						}
					}
					// Commit is reached only after every dump has been processed; any exception
					// leaves the loop before it.
					trans.Commit();
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		private void ImportParnerData(PartnerDump pd, ExternalPartner ep)
		{
			// When no existing partner was found, the new partner is created with the dump's type.
			Partner p = _o as Partner;
			if(p == null) p = _node.CreatePartner(pd.Type);
			p.Name = pd.Name;
			p.TNr = pd.TNr;
			p.Memo = pd.Memo;
			p.GLN = pd.GLN;
			p.LastReceivedDocumentReference = pd.LastReceivedDocumentReference;
			p.LastReceivedInterchangeReference = pd.LastReceivedInterchangeReference;
			p.LastSentDocumentReference = pd.LastSentDocumentReference;
			p.LastSentInterchangeReference = pd.LastSentInterchangeReference;
			if (pd.ContainerizerName != null)
			{
				// Takes the first accessible containerizer with that name; when none is found, the
				// partner's current containerizer stays as it is.
				Quavito.Collections.IReadSet rs = _node.GetAccessableContainerizers(pd.ContainerizerName);
				if(rs.Count > 0)
				{
					EntityContainerizer cont = rs[0] as EntityContainerizer;
					if(cont != null)
						p.Containerizer = cont;
				}
			}
			if (pd.ChannelName != null)
			{
				CoreChannel ch = _app.FindObject(_node.Channels, "Name", pd.ChannelName) as CoreChannel;
				if (ch != null) p.Channel = ch;
			}
			if (pd.TemplateName != null)
			{
				Partner part = _app.FindObject(_node.TemplatePartners, "Name", pd.TemplateName) as Partner;
				// In interactive mode a missing template triggers a modal OK/Cancel prompt, and OK
				// substitutes the node's DefaultTemplatePartner. With AutomaticInstall set, the
				// template is simply left unchanged.
				if(part == null && !_automaticInstall)
				{
					System.Windows.Forms.DialogResult res = System.Windows.Forms.MessageBox.Show("Could not find Template partner: " + pd.TemplateName + ". Would you like to install  the DefaultTemplate partner instead ?", "ixneVio ImportExport", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
					if (res == System.Windows.Forms.DialogResult.OK)
					{
						part = _node.DefaultTemplatePartner;
					}
				}
				if (part != null) p.Template = part;
			}
			ImportAdress(p, pd);
			ImportTypSet(p, pd);
			ImportLocation(p, pd);
		}
		private void ImportAdress(Partner partner, PartnerDump pd)
		{
			if(pd.AdressListe == null) return;
			AddressBase ab;
			foreach(AdressDump ad in pd.AdressListe)
			{
				// Addresses are matched by type and name, so re-importing updates them instead of
				// duplicating them.
				ab = partner.FindAddressByTypeAndName(ad.AdressType, ad.Name);
				if( ab == null) ab = partner.CreateAddress(ad.AdressType);
				ab.CompressionMode = ad.CompressionMode;
				ab.Name = ad.Name;
				ab.Uri = ad.Uri;
				ab.IsDefault = ad.IsDeault;
			}
		}

		private void ImportTypSet(Partner partner, PartnerDump pd)
		{
			if(pd.TypeSetListe == null) return;
			EntityType et;
			Quavito.Collections.IReadSet rs;
			TypeSet ts;
			MapDef md;
			foreach(TypeSetDump tsd in pd.TypeSetListe)
			{
				et = null;
				if (tsd.TypeName != null)
				{
					rs = _node.GetAccessableTypes(tsd.TypeName);
					if(rs.Count > 0)
					{
						et = rs[0] as EntityType;
					}
				}
				// Reuses the type set with the same direction and entity type where possible,
				// falling back to a fresh one.
				ts = partner.FindCreateTypeSet(tsd.Direction, et);
				if(ts == null)
					ts = partner.CreateTypeSet();
				
				//Haeufig wird bei der Import nur die Mappname angegeben ohne das auch die Node angegeben 
				//ist. Somit ist es nicht klar ob Export von Hist, Test oder Live ist.
				// => Erstmal nur als System des jeweiligen Nodes suchen
				if (tsd.MappingName != null)
				{
					// Searches the current node's mappings first and falls back to a database
					// query against the application's node.
					md =  _app.FindObject(_node.Mappings, "Name", tsd.MappingName) as MapDef;
					if(md == null)
						md = GetSystemNodeMapDefFromDB(tsd.MappingName);

					if (md != null) ts.Mapping = md;
				}
				if (et != null) ts.Type = et;
				ts.Direction = tsd.Direction;
				if (tsd.ContainerizerName != null)
				{
					rs = _node.GetAccessableContainerizers(tsd.ContainerizerName);
					if(rs.Count > 0)
					{
						EntityContainerizer cont = rs[0] as EntityContainerizer;
						if(cont != null)
							ts.EntityContainerizer = cont;
					}
				}
				if (tsd.ChannelName != null)
				{
					CoreChannel ch = _app.FindObject(_node.Channels, "Name", tsd.ChannelName) as CoreChannel;
					if (ch != null) ts.CoreChannel = ch;
				}
			}
		}

		private MapDef GetSystemNodeMapDefFromDB(string mappingName)
		{
			Query query = _app.CreateQuery(typeof(MapDef));
			// Both conditions must hold: a MapDef on the application's node with exactly this
			// name; the first match is used.
			query.Criterion = query.Field("Node") == _app.Node & query.Field("Name") == mappingName;
			Quavito.Collections.IReadSet rs = query.Execute();
			MapDef md = null;
			if(rs.Count > 0)
			{
				md = rs[0] as MapDef;
			}
			return md;
		}

		private void ImportLocation(Partner partner, PartnerDump pd)
		{
			if(pd.LocationListe == null) return;
			
			Location l;
			foreach(LocationDump ld in pd.LocationListe)
			{
				// The GLN decides whether an existing location is updated or a new one is added.
				l = partner.FindCreateLocationByGLN(ld.GLN);
				l.GLN = ld.GLN;
				l.Type = ld.Type;
				l.Name = ld.Name;
				l.Name2 = ld.Name2;
				l.Street = ld.Street;
				l.Street2 = ld.Street2;
				l.City = ld.City;
				l.Country = ld.Country;
				l.ZipCode = ld.ZipCode;
				if(ld.IsMainLocation) partner.SetMainLocation(l);
				LookupTableValueProvider valProv = l.GetBackendValueProvider();
				// The backend reference is resolved from the exported Val through the location's
				// value provider; without a provider it is left unchanged.
				if(valProv != null && ld.BackendReference != null)
					l.BackendReference = valProv.FindLookupEntry(ld.BackendReference);

				ImportLocationLookup(l, ld);
				ImportVariableInstance(l, ld);
			}
		}

		private void ImportLocationLookup(Location location, LocationDump ld)
		{
			if(ld.LocationLookupListe == null) return;
			LocationLookup ll;
			LookupTableType ltp;
			LookupTable lt;
			foreach(LocationLookupDump lld in ld.LocationLookupListe)
			{
				// Each dump entry creates a new lookup; existing lookups on the location are not
				// searched.
				ll = location.CreateLocationLookup();
				if (lld.LookupTableTypeName != null)
				{
					ltp = _app.FindObject(_node.LookupTableTypes, "Name", lld.LookupTableTypeName) as LookupTableType;
					if (ltp != null) ll.TableType = ltp;
				}
				// The table is looked up only among the tables of the resolved table type, so an
				// unknown type name also leaves the table unset.
				if (lld.LookupTableName != null && ll.TableType != null)
				{
					lt = _app.FindObject(ll.TableType.LookupTables, "Name", lld.LookupTableName) as LookupTable;
					if (lt != null) ll.Table = lt;
				}
				ll.Enabled = lld.Enabled;
				ll.ValueRequired = lld.ValueRequired;
				ll.AddNewKeys = lld.AddNewKeys;
			}
		}

		private void ImportVariableInstance(Location location, LocationDump ld)
		{
			if(ld.VariableInstanceListe == null) return;
			VariableDefinition v = null;
			VariableInstance vi;
			foreach(VariableInstanceDump vid in ld.VariableInstanceListe)
			{
				// Variables whose definition name is not found on the node are skipped.
				v = _app.FindObject(_node.VariableDefinitions, "Name", vid.VariableName) as VariableDefinition;
				if(v != null)
				{
					vi = null;
					// Linear scan for the instance already bound to this location; one is created
					// only if none exists.
					foreach(VariableInstance vp in v.Instances)
					{
						if(vp.Location == location)
						{
							vi = vp;
							break;
						}
					}
					if(vi == null) vi = v.CreateVariableInstance(location);
					// A null or empty value keeps the current value, and a value equal to
					// ValueDisplay is not written again.
					if(vid.Value != null && vid.Value != string.Empty)
					{
						if(vid.Value != vi.ValueDisplay) vi.Value = vid.Value;
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// When true, import never shows the missing-template prompt.
		/// </summary>
		public bool AutomaticInstall
		{
			get {return _automaticInstall; }
			set {_automaticInstall = value;}
		}
	}
	#endregion
	/// <summary>
	/// Answer flags for the object-exists question; ImportPartner itself reads only No.
	/// </summary>
	public class ImportArgs : EventArgs
	{
		public bool YesToAll;
		public bool NoToAll;
		public bool Yes;
		public bool No;
	}
}
