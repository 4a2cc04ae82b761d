/*
 * Models one node in a tree of nodes and the configuration objects it owns, such as users, jobs,
 * partners, channels, lookup tables and counters, all persisted through a framework data record.
 * Each stored property reads and writes a keyed entry of `_data`. Proxy properties such as
 * `SystemPartners`, `TradingPartners` and `TemplatePartners` instead run a fresh query filtered on
 * this node and a partner type. Most Create methods build a child with `Application.CreatePart`
 * and add it to the matching relation. Each CanCreate method asks `HasRight`, which walks up the
 * `ParentNode` chain to the current user's nearest `AccessRight`. The Find and GetAccess methods
 * merge this node's own objects with public objects of ancestor nodes, and `Level` stores the
 * node's depth.
 */
using System;
using ixneVio.Api;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Collections;
using Set = Quavito.Collections.Set;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva;

namespace ixneVio.Data
{

    /// <summary>
    /// Marked as a managed, persistent class kept in the Node table; the class formatter uses
    /// `Name` as the describing field when a node is shown.
    /// </summary>
    [ResourceAttribute("SingleName", ResourceType.String, "NodeSingleCaption"), ResourceAttribute("SingleIcon", ResourceType.Icon, "NodeSingleIcon"), Formatter(typeof(DefaultClassFormatter), "DescribingField=Name"), Table("Node", typeof(Node)), ManagedClass(Application=typeof(Application)), PersistentClass("Node", typeof(Quavito.Goma.InstanceTable))]
	public class Node : IComparable
	{
		/// <summary>
		/// Backing record for every stored value of this node. Each property indexes it with a key
		/// that must equal the name in its `PersistentField` attribute, and its `Relations` hold
		/// the collections the Create methods add to.
		/// </summary>
		[DataField] Quavito.Eva.Core.IData _data;

		[ManagedField, PersistentField("Oid"), Column("Oid", Oid=true, Mandatory=true)]
		public System.Guid Oid
		{
			// The stored entry is unboxed to `Guid`, so it must hold a `Guid` value for this
			// getter to succeed.
			get { return  (Guid)_data["Oid"]; }
			set { _data["Oid"] = value; }
		}

		public Application Application
		{
			// Taken from the data record, so every query, `CreatePart` and `CreateInstance` call
			// in this class runs against the application that owns this node's record.
			get { return  (Application)_data.Application; }
		}

		/// <summary>
		/// `CompareTo`, the name-based Find methods and the class formatter all read this value.
		/// </summary>
		[PersistentField("Name"), ResourceAttribute("SingleName", ResourceType.String, "AppSingleCaption"), ResourceAttribute("SingleIcon", ResourceType.Icon, "AppSingleIcon"), VisibilityContext("Default", 1), ManagedField(Mandatory=true, Default="[Unnamed]"), Column("Name", Mandatory=true)]
		public string Name
		{
			get { return  (string)_data["Name"]; }
			set { _data["Name"] = value; }
		}

		/// <summary>
		/// Paired with `ParentNode` through `PairField`, so `SubNodes` and `ParentNode` describe
		/// the same tree from the two ends; `CreateSubNode` adds to it.
		/// </summary>
		[PersistentField("SubNodes"), Relation("NodeSubNodesNodeParentNode", typeof(Node), Aggregation=true), VisibilityContext("Default.TreeNode", 2), Relationship(typeof(Node), Container=true, Relation=true, PairField="ParentNode"), ManagedField]
		public IReadSet SubNodes
		{
			get { return  (IReadSet)_data["SubNodes"]; }
		}

		[PersistentField("Users"), Relation("UserUsersNodeNode", typeof(User), Aggregation=true), VisibilityContext("Default.TreeNode", 1), VisibilityContext("Detailed.TreeNode", 1), Relationship(typeof(User), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet Users
		{
			get { return  (IReadSet)_data["Users"]; }
		}

		/// <summary>
		/// `GetEffectiveAccessRight` reads this collection on this node and then on each ancestor
		/// to find the current user's right.
		/// </summary>
		[PersistentField("AccessRights"), Relation("AccessRightAccessRightsNodeNode", typeof(AccessRight), Association=true, Second=true), VisibilityContext("Default.TreeNode", 4), Relationship(typeof(AccessRight), Relation=true, PairField="Node"), ManagedField]
		public IReadSet AccessRights
		{
			get { return  (IReadSet)_data["AccessRights"]; }
		}

		[VisibilityContext("ViewMode.Beginner", 1), VisibilityContext("Default.TreeNode", 3), Relationship(typeof(Partner), Relation=true), ManagedField(ProxyField=true)]
		public IReadSet SystemPartners
		{
			get
			{
				// Nothing is stored for this field: each read runs a new query for partners whose
				// `Node` is this node and whose `Type` is `SystemPartner`. The result therefore
				// includes partners created since the previous read.
				Query q = Application.CreateQuery(typeof(Partner));
				q.Criterion = (q.Field("Node")==this) & (q.Field("Type")==PartnerType.SystemPartner);
				return q.Execute();
			}
		}

		[PersistentField("Jobs"), Relation("JobDefJobDefsNodeNode", typeof(JobDef), Aggregation=true), VisibilityContext("Default.TreeNode", 5), Relationship(typeof(JobDef), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet Jobs
		{
			get { return  (IReadSet)_data["Jobs"]; }
		}

		[PersistentField("Mappings"), Relation("MapDefMappingsNodeNode", typeof(MapDef), Aggregation=true), VisibilityContext("Default.TreeNode", 7), Relationship(typeof(MapDef), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet Mappings
		{
			get { return  (IReadSet)_data["Mappings"]; }
		}

		/// <summary>
		/// `GetNodeHierarchy`, `GetEffectiveAccessRight` and the Find methods for counters and
		/// channels all climb the tree through this property until it returns null.
		/// </summary>
		[PersistentField("ParentNode"), ColumnAttribute("ParentNode_oid"), Reference("NodeSubNodesNodeParentNode", typeof(Node), Part=true), VisibilityContext("Default", 2), Relationship(typeof(Node), Part=true, Reference=true, PairField="SubNodes"), ManagedField]
		public Node ParentNode
		{
			get { return  (Node)_data["ParentNode"]; }

			set
			{
				// Setting the parent also recomputes the stored Level: a root gets 0, a child gets
				// its parent's Level plus 1, a root whose parent was never set (-1) counting as 0.
				// The parent's Level is read at assignment time, so a parent moved later does not
				// update the Levels of its existing descendants.
				_data["ParentNode"] = value;
		
				_data["Level"] = 0;
		
				if (value!=null)
		
				{
		
					// Example: a parent whose `Level` is 2 gives this node 3, and a parent still
					// holding the default -1 gives this node 1.
					_data["Level"] = Math.Max(value.Level, 0) + 1;
		
				}
			}
		}

		[PersistentField("MessageBoxes"), Relation("MessageBoxMessageBoxesNodeNode", typeof(MessageBox), Aggregation=true), VisibilityContext("ViewMode.Beginner", 2), VisibilityContext("Default.TreeNode", 6), Relationship(typeof(MessageBox), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet MessageBoxes
		{
			get { return  (IReadSet)_data["MessageBoxes"]; }
		}

		[PersistentField("LookupTableTypes"), Relation("LookupTableTypeLookupTableTypesNodeNode", typeof(LookupTableType), Aggregation=true), VisibilityContext("Default.TreeNode", 8), Relationship(typeof(LookupTableType), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet LookupTableTypes
		{
			get { return  (IReadSet)_data["LookupTableTypes"]; }
		}

		[PersistentField("ValueProviders"), Relation("LookupTableValueProviderValueProvidersNodeNode", typeof(LookupTableValueProvider), Aggregation=true), VisibilityContext("Default.TreeNode", 9), Relationship(typeof(LookupTableValueProvider), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet ValueProviders
		{
			get { return  (IReadSet)_data["ValueProviders"]; }
		}

		[ManagedMethod(MethodType.Create, Property="SubNodes")]
		public Node CreateSubNode()
		{
			// `CreatePart` builds the new node as a part owned by this node, and adding it to the
			// `SubNodes` relation links it into the tree. The other Create methods for collections
			// follow the same two steps.
			Node instance = (Node)_data.Application.CreatePart(typeof (Node), this);
			_data.Relations["SubNodes"].Add(instance);
			return instance;
		}

		[ManagedMethod(MethodType.Create, Property="Reports")]
		public Reports CreateReports()
		{
			// The new `Reports` part joins the `Reports` relation, which `GetAccessibleReports`
			// reads first.
			Reports instance = (Reports)_data.Application.CreatePart(typeof (Reports), this);
			_data.Relations["Reports"].Add(instance);
			return instance;
		}

		[ManagedMethod(MethodType.Create, Property="Users")]
		public User CreateUser()
		{
			User instance = (User)_data.Application.CreatePart(typeof (User), this);
			_data.Relations["Users"].Add(instance);
			return instance;
		}

		[ManagedMethod(MethodType.CanCreate, Property="SubNodes")]
		public bool CanCreateSubNode()
		{
			// Each CanCreate method maps one collection to a named boolean field of the user's
			// effective `AccessRight`. With no `AccessRight` on this node or on any ancestor,
			// `HasRight` returns false and creation is refused.
			return HasRight("CanCreateNodes");
			
		}

		[ManagedMethod(MethodType.CanDelete, Property="SubNodes")]
		public bool CanDeleteSubNode()
		{
			// Deleting children is guarded by the `CanDeleteNodes` field of the effective
			// `AccessRight`.
			if (HasRight("CanDeleteNodes"))
			{
				return true;
			}
			
			return false;
			
		}

		[ManagedMethod(MethodType.CanCreate, Property="Jobs")]
		public bool CanCreateJob()
		{
			return HasRight("CanCreateJobs");
			
		}
 
		[ManagedMethod(MethodType.CanCreate, Property="Repositories")]
		public bool CanCreateRepository()
		{
			return HasRight("CanCreateRepository");
		}

		[ManagedMethod(MethodType.CanCreate, Property="Counters")]
		public bool CanCreateCounterDef()
		{
			// Counters have no right of their own and share `CanEditJobs`, as event listeners and
			// variable definitions do.
			return HasRight("CanEditJobs");
		}
		
		[ManagedMethod(MethodType.CanCreate, Property="ValueProviders")]
		public bool CanCreateValueProvider()
		{
			// Value providers and lookup table types are both guarded by `CanEditMaps`.
			return HasRight("CanEditMaps");
			
		}

		[ManagedMethod(MethodType.CanCreate, Property="LookupTableTypes")]
		public bool CanCreateLookupTableType()
		{
			return HasRight("CanEditMaps");
			
		}

		[ManagedMethod(MethodType.CanCreate, Property="MessageBoxes")]
		public bool CanCreateMessageBox()
		{
			return HasRight("CanCreateMessageBox");
			
		}

		[ManagedMethod(MethodType.CanCreate, Property="Mappings")]
		public bool CanCreateMaps()
		{
			return HasRight("CanCreateMaps");
		}

		[ManagedMethod(MethodType.CanCreate, Property="EventListeners")]
		public bool CanCreateEventListener()
		{
			return HasRight("CanEditJobs");
		}

		[ManagedMethod(MethodType.CanCreate, Property="TemplatePartners")]
		public bool CanCreateTemplatePartner()
		{
			// Holding either partner-creation right is enough. The `||` stops after the first
			// true, so `HasRight` runs at most twice.
			if (HasRight("CanCreateSystemPartners") || HasRight("CanCreateTradingPartners")) 
			{
				return true;
			}
			
			return false;
			
		}

		[ManagedMethod(MethodType.CanCreate, Property="VariableDefinitions")]
		public bool CanCreateVariableDefinition()
		{
			return HasRight("CanEditJobs");
		}
		
		[ManagedMethod(MethodType.CanCreate, Property="Users")]
		public bool CanCreateUser()
		{
			return HasRight("CanCreateUsers");
		}
		
		[ManagedMethod(MethodType.Create)]
		public AddressBase CreateAddress(AddressType t)
		{
			// Unlike the other Create methods, the address is made with `CreateInstance` rather
			// than as a part of this node, and it is not added to any relation here.
			AddressBase ab = (AddressBase)Application.CreateInstance(typeof(AddressBase));
		
			return ab;
		}
		
		
		[ManagedMethod(MethodType.Create, Property="MessageBoxes")]
		public MessageBox CreateMessageBox()
		{
			MessageBox instance = (MessageBox)_data.Application.CreatePart(typeof (MessageBox), this);
			_data.Relations["MessageBoxes"].Add(instance);
			return instance;
		}
		
		
		[ManagedMethod(MethodType.Create, Property="Mappings")]
		public MapDef CreateMapping()
		{
			MapDef instance = (MapDef)_data.Application.CreatePart(typeof (MapDef), this);
			_data.Relations["Mappings"].Add(instance);
			return instance;
		}
		
		[ManagedMethod(MethodType.Create, Property="Preislinien")]
		public Preislinien CreatePreislinie()
		{
			Preislinien instance = (Preislinien)_data.Application.CreatePart(typeof (Preislinien), this);
			_data.Relations["Preislinien"].Add(instance);
			return instance;
		}

		[ManagedMethod(MethodType.Create, Property="PartnerLanguage")]
		public PartnerLanguage CreatePartnerLanguage()
		{
			PartnerLanguage instance = (PartnerLanguage)_data.Application.CreatePart(typeof (PartnerLanguage), this);
			_data.Relations["PartnerLanguage"].Add(instance);
			return instance;
		}
		
		[ManagedMethod(MethodType.Create, Property="LookupTableTypes")]
		public LookupTableType CreateLookupTableType()
		{
			LookupTableType instance = (LookupTableType)_data.Application.CreatePart(typeof (LookupTableType), this);
			_data.Relations["LookupTableTypes"].Add(instance);
			return instance;
		}

		[ManagedMethod(MethodType.Create, Property="ValueProviders")]
		public LookupTableValueProvider CreateLookupTableValueProvider()
		{
			LookupTableValueProvider instance = (LookupTableValueProvider)_data.Application.CreatePart(typeof (LookupTableValueProvider), this);
			_data.Relations["ValueProviders"].Add(instance);
			return instance;
		}

		[ManagedMethod(MethodType.Create, Property="Jobs")]
		public JobDef CreateJobDef()
		{
			JobDef instance = (JobDef)_data.Application.CreatePart(typeof (JobDef), this);
			_data.Relations["Jobs"].Add(instance);
			return instance;
		}

		[ManagedMethod(MethodType.Initialize)]
		private void Initialize()
		{
			// Marked as the Initialize managed method. It makes sure the two backend-id providers
			// exist under the exact names that `FindLocationByBackendReference` builds for
			// `TradingPartner` and `SystemPartner`. A repeated call creates nothing new, because
			// `FindCreateValueProvider` reuses a provider that has a matching name.
			FindCreateValueProvider("ixneVio.TradingPartners.BackendId");
			FindCreateValueProvider("ixneVio.SystemPartners.BackendId");
		}

		public LookupTableValueProvider FindValueProvider(string name)
		{

			// Linear scan with the string `==` operator, which is ordinal and case-sensitive. The
			// first provider with that name is returned, or null if none matches.
			foreach ( LookupTableValueProvider ltvp in ValueProviders )
			{
				if ( ltvp.Name == name )
				{
					return ltvp;
				}
			}

			return null;
		}

		public LookupTableValueProvider FindCreateValueProvider(string name)
		{
			LookupTableValueProvider ltvp = FindValueProvider(name);

			if ( ltvp == null )
			{
				// A missing provider is created as a part of this node and then named, so a later
				// call with the same name finds it instead of making a duplicate.
				ltvp = CreateLookupTableValueProvider();
				ltvp.Name = name;
			}

			return ltvp;
		}

		[PersistentField("Tasks"), Relation("TaskTasksNodeNode", typeof(Task), Aggregation=true), VisibilityContext("Default.TreeNode", 22), Relationship(typeof(Task), Container=true, Relation=true, PairField="Node"), ManagedField, VisibilityContext("ViewMode.Beginner", 3)]
		public IReadSet Tasks
		{
			get { return  (IReadSet)_data["Tasks"]; }
		}
		
		[ManagedMethod(MethodType.Create, Property="Tasks")]
		public Task CreateTask()
		{
			Task instance = (Task)_data.Application.CreatePart(typeof (Task), this);
			// `Node` and `ResponsibleUser` are set before the task joins `Tasks`. The responsible
			// user is the user logged in to `Application` at the moment of creation.
			instance.Node = this;
			instance.ResponsibleUser = Application.User;
			
			_data.Relations["Tasks"].Add(instance);
			return instance;
		}
		
		
		public Partner FindPartnerByBackendReference(PartnerType pt, string backend_ref)
		{
			// The partner is reached only through one of its locations. A null result from the
			// location lookup, for any reason, gives null here.
			Location loc = FindLocationByBackendReference(pt, backend_ref);

			if ( loc != null ) return loc.Partner;
			else return null;
		}
		
		[PersistentField("ProcessInstances"), Relation("ProcessInstanceProcessInstancesNodeNode", typeof(ProcessInstance), Aggregation=true), VisibilityContext("Default.TreeNode", 23), Relationship(typeof(ProcessInstance), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet ProcessInstances
		{
			get { return  (IReadSet)_data["ProcessInstances"]; }
		}

		[ManagedMethod(MethodType.Create, Property="ProcessInstances")]
		public ProcessInstance CreateProcessInstance()
		{
			ProcessInstance instance = (ProcessInstance)_data.Application.CreatePart(typeof (ProcessInstance), this);
			// The new process instance is bound to the application's current `RuntimeSession`
			// before it joins the relation.
			instance.RuntimeSession = Application.RuntimeSession;
			_data.Relations["ProcessInstances"].Add(instance);
			return instance;
		}

		[PersistentField("EventListeners"), Relation("CoreEventListenerEventListenersNodeNode", typeof(CoreEventListener), Aggregation=true), VisibilityContext("Default.TreeNode", 24), Relationship(typeof(CoreEventListener), Container=true, Relation=true, PairField="Node"), ManagedField, VisibilityContext("ViewMode.Beginner", 5)]
		public IReadSet EventListeners
		{
			get { return  (IReadSet)_data["EventListeners"]; }
			set { }
		}
		[PersistentField("Channels"), Relation("CoreChannelChannelsNodeNode", typeof(CoreChannel), Aggregation=true), VisibilityContext("Default.TreeNode", 25), Relationship(typeof(CoreChannel), Container=true, Relation=true, PairField="Node"), ManagedField, VisibilityContext("ViewMode.Beginner", 6), VisibilityContext("Detailed.TreeNode", 3)]
		public IReadSet Channels
		{
			get { return  (IReadSet)_data["Channels"]; }
			set { }
		}

		[ManagedMethod(MethodType.Create, Property="Channels")]
		public CoreChannel CreateChannel(Type channelType)
		{
			// `channelType` is passed on to `CreatePart` as an extra argument. The result is cast
			// to `CoreChannel`, so whatever `CreatePart` builds must be a `CoreChannel` or the
			// cast throws.
			CoreChannel instance = (CoreChannel)_data.Application.CreatePart(typeof (CoreChannel), this, channelType);
			_data.Relations["Channels"].Add(instance);
			return instance;
		}

		[ManagedMethod(MethodType.Create, Property="EventListeners")]
		public CoreEventListener CreateEventListener(Type listenerType)
		{
			CoreEventListener instance = (CoreEventListener)_data.Application.CreatePart(typeof (CoreEventListener), this, listenerType);
			_data.Relations["EventListeners"].Add(instance);
			return instance;
		}

		[PersistentField("Repositories"), Relation("TypeRepositoryRepositoriesNodeNode", typeof(TypeRepository), Aggregation=true), VisibilityContext("Default.TreeNode", 26), Relationship(typeof(TypeRepository), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet Repositories
		{
			get { return  (IReadSet)_data["Repositories"]; }
		}

		[PersistentField("AllPartners"), Relation("PartnerAllPartnersNodeNode", typeof(Partner), Aggregation=true), Relationship(typeof(Partner), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet AllPartners
		{
			get { return  (IReadSet)_data["AllPartners"]; }
		}

		[VisibilityContext("Default.TreeNode", 21), VisibilityContext("ViewMode.Beginner", 4), Relationship(typeof(Partner), Relation=true), ManagedField(ProxyField=true)]
		public IReadSet TradingPartners
		{
			get
			{
				// Same query shape as `SystemPartners`, filtered on the `TradingPartner` type
				// instead; it is rerun on every read.
				Query q = Application.CreateQuery(typeof(Partner));
		
				q.Criterion = (q.Field("Node")==this) &
		
					(q.Field("Type")==PartnerType.TradingPartner);
		
				return q.Execute();
			}
		}

		[PersistentField("DefaultSystemPartner"), ColumnAttribute("DefaultSystemPartner_oid"), Reference("NodeNodePartnerDefaultSystemPartner", typeof(Partner), Association=true, First=true, Bidirectional=false), ValueSet("GetSystemPartnerCandidates", ImplicitValidation=false), Relationship(typeof(Partner), Reference=true), ManagedField]
		public Partner DefaultSystemPartner
		{
			// `CreateSystemPartner` fills this for a node's first system partner, and
			// `GetSystemVariables` reads its main location.
			get { return  (Partner)_data["DefaultSystemPartner"]; }
			set { _data["DefaultSystemPartner"] = value; }
		}

		public IReadSet GetDefaultSystemPartnerValueSet()
		{
			// Returns the live `SystemPartners` query, so the choice list follows partners added
			// later.
			return SystemPartners;
		}

		[ManagedMethod(MethodType.Create, Property="TradingPartners")]
		public Partner CreateTradingPartner()
		{
			Partner p = CreatePartner(PartnerType.TradingPartner);
			// `TradingPartners` is a query with no stored relation to update. Observers are
			// therefore told about the change through `RaiseFieldChanged` after the partner has
			// joined `AllPartners`.
			_data.RaiseFieldChanged("TradingPartners");
			return p;
		}

		[ManagedMethod(MethodType.Create, Property="AllPartners")]
		public Partner CreatePartner(PartnerType pt)
		{
			// Partners of every type go into the single `AllPartners` relation. `pt` is handed to
			// `CreatePart`, and the partner-type proxies later tell partners apart by their `Type`
			// field.
			Partner instance = (Partner)_data.Application.CreatePart(typeof (Partner), this, pt);
			_data.Relations["AllPartners"].Add(instance);

			return instance;
		}

		[ManagedMethod(MethodType.Create, Property="SystemPartners")]
		public Partner CreateSystemPartner()
		{
			// The count is taken before the new partner exists, so only the first system partner
			// of this node can become the default, and only when no default is set. Example: with
			// 0 partners and no default, the new partner becomes `DefaultSystemPartner`. With 2
			// partners already present, the default is left as it is.
			int origCount = SystemPartners.Count;

			Partner p = CreatePartner(PartnerType.SystemPartner);

			if ( origCount == 0 && DefaultSystemPartner == null )
				DefaultSystemPartner = p;

			_data.RaiseFieldChanged("SystemPartners");

			return p;
		}

		[ManagedMethod(MethodType.CanCreate, Property="TradingPartners")]
		public bool CanCreateTradingPartner()
		{
			return HasRight("CanCreateTradingPartners");
		}

		[ManagedMethod(MethodType.CanCreate, Property="SystemPartners")]
		public bool CanCreateSystemPartner()
		{
			return HasRight("CanCreateSystemPartners");
		}

   		[ManagedMethod(MethodType.CanCreate, Property="Channels")]
		public bool CanCreateChannel()
		{
			return HasRight("CanCreateChannels");
		}
 
		public Partner FindPartnerByGLN(PartnerType pt, string gln)
		{
			// `q` selects this node's partners of type `pt`, and `lq` then finds locations with
			// the given GLN whose partner is in that set. The first location in the result decides
			// the partner, and no match gives null.
			Query q = Application.CreateQuery(typeof(Partner));
			q.Criterion = (q.Field("Node")==this) & (q.Field("Type")==pt);

			Query lq = Application.CreateQuery(typeof(Location));
			lq.Criterion = (lq.Field("GLN")==gln) & (lq.Field("Partner").IsIn(q));
			
			IReadSet rs = lq.Execute();

			if ( rs.Count > 0 )
			{
				return (rs[0] as Location).Partner;
			}
			else
			{
				return null;
			}
		}

		public Location FindLocationByBackendReference(PartnerType pt, string backendRef)
		{
			// Builds the provider name from the enum name plus "s". For example,
			// PartnerType.TradingPartner gives "ixneVio.TradingPartners.BackendId". Renaming an enum
			// member therefore changes which provider is looked up.
			LookupTableValueProvider ltvp = FindValueProvider("ixneVio."+pt.ToString()+"s.BackendId");

			if ( ltvp == null ) return null;

			// The backend reference string is first turned into an entry of that provider; a
			// string with no entry ends the search with null.
			LookupTableValueProviderEntry ltvpe = ltvp.FindLookupEntry(backendRef);

			if ( ltvpe == null ) return null;

			Query lq = Application.CreateQuery(typeof(Location));
			// Locations are matched on the entry object itself, not on the raw string, as well as
			// on this node and the partner type. The first match is returned.
			lq.Criterion = (lq.Field("Node")==this) & (lq.Field("PartnerType")==pt) & (lq.Field("BackendReference")==ltvpe);

			IReadSet rs = lq.Execute();

			if ( rs.Count > 0 )
			{
				return rs[0] as Location;
			}
			else
			{
				return null;
			}
		}
		
		[ VisibilityContext("Default.TreeNode", 20), Relationship(typeof(Partner), Relation=true), ManagedField(ProxyField=true)]
		public IReadSet TemplatePartners
		{
			get
			{
				// Same query shape as `SystemPartners` with the `Template` type;
				// `GetTemplatePartnerCandidates` builds the identical query.
				Query q = Application.CreateQuery(typeof(Partner));
		
				q.Criterion = (q.Field("Node")==this)
		
					& (q.Field("Type")==PartnerType.Template);
		
				return q.Execute();
			}
		}

		[PersistentField("DefaultTemplatePartner"), ColumnAttribute("DefaultTemplatePartner_oid"), Reference("NodeNodePartnerDefaultTemplatePartner", typeof(Partner), Association=true, First=true, Bidirectional=false), ValueSet("GetTemplatePartnerCandidates", ImplicitValidation=false), Relationship(typeof(Partner), Reference=true), ManagedField]
		public Partner DefaultTemplatePartner
		{
			get { return  (Partner)_data["DefaultTemplatePartner"]; }
			set { _data["DefaultTemplatePartner"] = value; }
		}

		public IReadSet GetTemplatePartnerCandidates()
		{
			Query tplQuery = Application.CreateQuery(typeof(Partner));

			tplQuery.Criterion = (tplQuery.Field("Node")==this)
				& (tplQuery.Field("Type")==PartnerType.Template);  // Partner.PartnerType.Template

			return tplQuery.Execute();
			
		}

		public IReadSet GetSystemPartnerCandidates()
		{
			Query systemPartnerQuery = Application.CreateQuery(typeof(Partner));

			systemPartnerQuery.Criterion = (systemPartnerQuery.Field("Node")==this)
				& (systemPartnerQuery.Field("Type")==PartnerType.SystemPartner);

			return systemPartnerQuery.Execute();

			
		}

		[ManagedMethod(MethodType.Create, Property="TemplatePartners")]
		public Partner CreateTemplatePartner()
		{
			// Mirrors `CreateSystemPartner`: the count is read before creation, the first template
			// partner of a node with no default becomes `DefaultTemplatePartner`, and observers of
			// `TemplatePartners` are notified.
			int origCount = TemplatePartners.Count;

			Partner p = CreatePartner(PartnerType.Template);
			
			if ( origCount == 0 && DefaultTemplatePartner == null )
				DefaultTemplatePartner = p;
			
			_data.RaiseFieldChanged("TemplatePartners");
			
			return p;
		}
		
		public void DeleteAllOpenObjectTasks(object o)
		{
			// `o` must not be null, since its runtime type is read first to find its meta class.
			Type t = o.GetType();
			
			IMetaClass mc = Application[t];
			
			// Only the first component of the object id is used, and it must be a `Guid` for the
			// unboxing cast to succeed.
			Guid oid = (Guid)mc.GetObjectId(o)[0];

			Query refQ = Application.CreateQuery(typeof(ObjectReference));
			// Object references are matched on the object's full type name together with that
			// `Guid`.
			refQ.Criterion = (refQ.Field("TypeName")==t.FullName) & (refQ.Field("RefOid")==oid);
			
			Query taskQuery = Application.CreateQuery(typeof(Task));
			// Every task of this node whose `SourceObjects` include one of those references is
			// removed, with one `DeleteInstance` call per task.
			taskQuery.Criterion = (taskQuery.Field("Node")==this) &
				(taskQuery.Field("SourceObjects").IsIn(refQ));
			
			IReadSet tasks = taskQuery.Execute();
			
			foreach ( Task task in tasks )
			{
				Application.DeleteInstance(task);
			}
		}

		[Relationship(typeof(Node), Relation=true), ManagedField(ProxyField=true)]
		public IReadSet NodeHierarchy
		{
			// Includes this node itself, unlike the ancestor sets that the GetAccess methods pass
			// to their queries.
			get { return GetNodeHierarchy(true); }
		}

		public IReadSet GetNodeHierarchy(bool includeThis)
		{
			// Collects nodes by following `ParentNode` links up to the root. Example: for a
			// grandchild of a root, `includeThis` true gives grandchild, child and root (Count 3),
			// and false gives child and root. For a root, false gives an empty set.
			Set nodes = new Set();
			
			Node n = this;
			
			if ( ! includeThis ) n = ParentNode;
			
			while ( n != null )
			{
				nodes.Insert(n);
				n = n.ParentNode;
			}
			
			return nodes;
		}

		[ManagedField(ProxyField=true), Relationship(typeof(AccessRight), Reference=true)]
		public AccessRight EffectiveAccessRight
		{
			get { return GetEffectiveAccessRight(); }
		}

		public AccessRight GetEffectiveAccessRight()
		{
			// The nearest node wins: ancestors are checked only when this node holds no
			// `AccessRight` for the current user. Example: with rights on the root and on a child,
			// a grandchild gets the child's right. Within one node, the first match in
			// `AccessRights` order is returned, with users compared by `==`.
			for ( Node n = this; n != null; n = n.ParentNode )
			{
				foreach ( AccessRight ar in n.AccessRights )
				{
					if ( ar.User == Application.User ) return ar;
				}
			}
			return null;
		}

		public bool HasRight(string rightName)
		{
			AccessRight ar = EffectiveAccessRight;
			
			if ( ar == null ) return false;

			// The right is read by name from the `AccessRight`'s own data record through its meta
			// class. `rightName` must therefore name a boolean field of `AccessRight`, because the
			// value is unboxed to `bool`.
			IMetaClass mc = Application[typeof(AccessRight)];
			Quavito.Eva.Core.IData d = mc.GetData(ar);
			return (bool)d[rightName];
		}

		[ManagedField(ProxyField=true), Relationship(typeof(JobDef), Relation=true)]
		public IReadSet AccessableJobs
		{
			get { return GetAccessableJobs(); }
		}


		public IReadSet GetAccessableJobs()
		{
			// This node's own jobs are taken whether they are public or not. From ancestors, found
			// with `GetNodeHierarchy(false)`, only jobs with `IsPublic` true are added.
			Set foundJobs = new Set();

			foundJobs.InsertRange(Jobs);

            Query jobq = Application.CreateQuery(typeof(JobDef));
			jobq.Criterion = ( jobq.Field("Node").IsIn(GetNodeHierarchy(false)) )
				& ( jobq.Field("IsPublic")==true );

			foundJobs.InsertRange(jobq.Execute());

			return foundJobs;
		}

		public int CompareTo(object obj)
		{
			// A null or non-Node argument sorts this node after it (1). A node whose `Name` is
			// null returns -1 before the other name is looked at. Otherwise `string.CompareTo`
			// decides, which is culture-sensitive and gives 1 when the other name is null.
			Node n = obj as Node;

			if ( n == null ) return 1;

			if ( Name == null ) return -1;

			return Name.CompareTo(n.Name);
		}

		public LookupTableType FindLookupTableTypeByName(string typeName) 
		{
			// The first lookup table type with exactly that name wins, and null is returned if
			// none has it.
			foreach ( LookupTableType ltt in LookupTableTypes )
			{
				if ( ltt.Name == typeName ) return ltt;
			}

			return null;
		}

		[PersistentField("Counters"), Relation("CounterDefCountersNodeNode", typeof(CounterDef), Aggregation=true), VisibilityContext("Default.TreeNode", 10), Relationship(typeof(CounterDef), Container=true, Relation=true, PairField="Node"), ManagedField]
		public IReadSet Counters
		{
			get { return  (IReadSet)_data["Counters"]; }
			set { }
		}

		[ManagedMethod(MethodType.Create, Property="Counters")]
		public CounterDef CreateCounter()
		{
			CounterDef cd = (CounterDef)_data.Application.CreatePart(typeof (CounterDef), this);
			_data.Relations["Counters"].Add(cd);
			return cd;
		}

		public CounterDef FindCounterDef(string counterName)
		{
			// This node's own counter is returned whether it is public or not. If this node has
			// none by that name, the search climbs to the ancestors, where only public counters
			// are accepted. Example: a non-public "X" on the parent is skipped, and a public "X"
			// on the root is returned.
			CounterDef cd = Application.FindObject(Counters, "Name", counterName) as CounterDef;
			
			if ( cd == null && ParentNode != null )
			{
				return ParentNode.FindPublishedCounterDef(counterName);
			}
			else
			{
				return cd;
			}
		}

		public CounterDef FindPublishedCounterDef(string counterName)
		{
			// A private counter does not stop the climb: the search moves on to that node's
			// parent, and null comes back only after the root has been checked.
			CounterDef cd = Application.FindObject(Counters, "Name", counterName) as CounterDef;
			
			if ( cd != null && cd.Public )
			{
				return cd;
			}
			else if ( ParentNode != null )
			{
				return ParentNode.FindPublishedCounterDef(counterName);
			}
			else
			{
				return null;
			}
		}

		public CoreChannel FindChannel(string channelName)
		{
			// Same rule as `FindCounterDef`: a local channel is found regardless of `Public`,
			// while ancestors must publish theirs.
			CoreChannel c = Application.FindObject(Channels, "Name", channelName) as CoreChannel;
			
			if ( c == null && ParentNode != null )
			{
				return ParentNode.FindPublishedChannel(channelName);
			}
			else
			{
				return c;
			}
		}

		public CoreChannel FindPublishedChannel(string channelName)
		{
			CoreChannel c = Application.FindObject(Channels, "Name", channelName) as CoreChannel;
			
			if ( c != null && c.Public )
			{
				return c;
			}
			else if ( ParentNode != null )
			{
				return ParentNode.FindPublishedChannel(channelName);
			}
			else
			{
				return null;
			}
		}

		public LookupTable FindLookupTableByName(string name)
		{
			LookupTable found = null;

            Query typeq = Application.CreateQuery(typeof(LookupTableType));
			// Lookup tables are tied to a node only through their `LookupTableType`. `typeq`
			// selects this node's types, and the table must belong to one of them. The first match
			// is returned, or null.
			typeq.Criterion = typeq.Field("Node")==this;

			Query ltq = Application.CreateQuery(typeof(LookupTable));
			ltq.Criterion = (ltq.Field("Name")==name)
				& (ltq.Field("LookupTableType").IsIn(typeq));

			IReadSet result = ltq.Execute();

			if ( result.Count > 0 ) found = result[0] as LookupTable;

			return found;
		}

		public LookupTable FindParentAccesibleLookupTableByName(string name)
		{
			LookupTable found = null;

            Query typeq = Application.CreateQuery(typeof(LookupTableType));
			// This node itself is left out: only public tables whose type belongs to an ancestor
			// can be found.
			typeq.Criterion = typeq.Field("Node").IsIn(GetNodeHierarchy(false));

			Query ltq = Application.CreateQuery(typeof(LookupTable));
			ltq.Criterion = (ltq.Field("Name")==name)
				& (ltq.Field("Public")==true)
				& (ltq.Field("LookupTableType").IsIn(typeq));

			IReadSet result = ltq.Execute();

			if ( result.Count > 0 ) found = result[0] as LookupTable;

			return found;
		}

		public IReadSet GetAccessibleMappings()
		{
			Set foundMaps = new Set();

			// Own mappings are added unconditionally, and ancestor mappings only when `IsPublic`
			// is true.
			foundMaps.InsertRange(Mappings);
    
			Query mapq = Application.CreateQuery(typeof(MapDef));

			mapq.Criterion = ( mapq.Field("Node").IsIn(GetNodeHierarchy(false)) )
				& ( mapq.Field("IsPublic")==true );

			foundMaps.InsertRange(mapq.Execute());

			return foundMaps;
		}

		public IReadSet GetAccessibleReports()
		{
			Set foundReports = new Set();

			// Ancestor reports are added with no public filter, unlike jobs, mappings and
			// channels.
			foundReports.InsertRange(Reports);
    
			Query reportQuery = Application.CreateQuery(typeof(Reports));

			reportQuery.Criterion = ( reportQuery.Field("Node").IsIn(GetNodeHierarchy(false)) );

			foundReports.InsertRange(reportQuery.Execute());

			return foundReports;
		}

		public IReadSet GetAccessibleChannels()
		{
			Set foundChannel = new Set();

			foundChannel.InsertRange(Channels);
    
			Query channelQuery = Application.CreateQuery(typeof(CoreChannel));

			// Channels are filtered on their `Public` field, the same flag that
			// `FindPublishedChannel` checks.
			channelQuery.Criterion = ( channelQuery.Field("Node").IsIn(GetNodeHierarchy(false)) )
				& ( channelQuery.Field("Public")==true );

			foundChannel.InsertRange(channelQuery.Execute());

			return foundChannel;
		}

		[ManagedMethod(MethodType.Remove)]
		public void Delete()
		{
			// Removal is left entirely to the data record.
			_data.Delete();
		}

		[ManagedField, PersistentField("VariableDefinitions"), VisibilityContext("Default.TreeNode", 11), Relationship(typeof(VariableDefinition), Container=true, Relation=true, PairField="Node"), Relation("VariableDefinitionVariableDefinitionsNodeNode", typeof(VariableDefinition), Aggregation=true)]
		public IReadSet VariableDefinitions {
			get { return  (IReadSet)_data["VariableDefinitions"]; }
		}

		[ManagedMethod(MethodType.Create, Property="VariableDefinitions")]
		public VariableDefinition CreateVariableDefinition()
		{
			VariableDefinition instance = (VariableDefinition)_data.Application.CreatePart(typeof (VariableDefinition), this);
			_data.Relations["VariableDefinitions"].Add(instance);
			return instance;
		}

		public IReadSet GetAccessableTypes(string typeNameFilter)
		{
			Query q = Application.CreateQuery(typeof(EntityType));

			// A type is visible when its repository is one that `GetAccessableRepositories`
			// returns. A null filter keeps every such type; otherwise only types with exactly that
			// name remain. The result is ordered by repository, then name, and handed to
			// `Application.CreateInheritanceSortedList`, whose list is returned.
			q.Criterion = q.Field("Repository").IsIn(GetAccessableRepositories());

			if ( typeNameFilter != null )
			{
				q.Criterion &= (q.Field("Name")==typeNameFilter);
			}

			q.OrderByFields.AddOrderBy("Repository", SortType.Ascending);
			q.OrderByFields.AddOrderBy("Name", SortType.Ascending);

			IReadSet result = Application.CreateInheritanceSortedList(q.Execute());

			return result;
		}

		public IReadSet GetAccessableRepositories()
		{
			Query q = Application.CreateQuery(typeof(TypeRepository));

			q.Criterion = q.Field("Node")==this;

			IReadSet ancestors = GetNodeHierarchy(false);

			// For a node with ancestors, the criterion becomes: owned by this node, or owned by an
			// ancestor and public. For a root, the ancestor clause is left out, so only its own
			// repositories match. `Bracket` keeps the ancestor and `IsPublic` test together as one
			// operand of the OR.
			if ( ancestors.Count > 0 )
			{
				q.Criterion |= q.Bracket(q.Field("Node").IsIn(ancestors)
					& q.Field("IsPublic")==true);
			}

			q.OrderByFields.AddOrderBy("Node", SortType.Ascending);
			q.OrderByFields.AddOrderBy("Name", SortType.Ascending);

			return q.Execute();
		}

		[PersistentField("Level", DefaultValue=-1), Column("Level"), VisibilityContext("Default", 10), ManagedField]
		public int Level
		{
			// Depth in the tree, stored rather than computed; it stays at the default -1 until the
			// `ParentNode` setter or `RecalculateLevel` writes it.
			get { return  (int)_data["Level"]; }
		}

		[ManagedMethod(MethodType.Create, Property="Repositories")]
		public TypeRepository CreateTypeRepository()
		{
			TypeRepository instance = (TypeRepository)_data.Application.CreatePart(typeof (TypeRepository), this);
			_data.Relations["Repositories"].Add(instance);
			return instance;
		}
		
		public IReadSet GetAccessableRecognizers()
		{
			Query q = Application.CreateQuery(typeof(FileTypeRecognizer));

			// Recognizers point to their repository through `TypeRepository`, not `Repository`, so
			// both the filter and the first sort key use that name.
			q.Criterion = q.Field("TypeRepository").IsIn(GetAccessableRepositories());

			q.OrderByFields.AddOrderBy("TypeRepository", SortType.Ascending);
			q.OrderByFields.AddOrderBy("Name", SortType.Ascending);

			IReadSet result = Application.CreateInheritanceSortedList(q.Execute());

			return result;
		}
		
		public IReadSet GetAccessableTypes()
		{
			return GetAccessableTypes(null);
		}
		
		public IReadSet GetAccessableReaders(string name)
		{
			Query q = Application.CreateQuery(typeof(CoreObjectReader));

			q.Criterion = q.Field("Repository").IsIn(GetAccessableRepositories());

			if ( name != null )
			{
				q.Criterion &= (q.Field("Name")==name);
			}

			q.OrderByFields.AddOrderBy("Repository", SortType.Ascending);
			q.OrderByFields.AddOrderBy("Name", SortType.Ascending);

			IReadSet result = Application.CreateInheritanceSortedList(q.Execute());

			return result;
		}

		public IReadSet GetAccessableReaders()
		{
			return GetAccessableReaders(null);
		}
		
		public IReadSet GetAccessableWriters(string name)
		{
			Query q = Application.CreateQuery(typeof(CoreObjectWriter));

			q.Criterion = q.Field("Repository").IsIn(GetAccessableRepositories());

			if ( name != null )
			{
				q.Criterion &= (q.Field("Name")==name);
			}

			q.OrderByFields.AddOrderBy("Repository", SortType.Ascending);
			q.OrderByFields.AddOrderBy("Name", SortType.Ascending);

			IReadSet result = Application.CreateInheritanceSortedList(q.Execute());

			return result;
		}

		public IReadSet GetAccessableWriters()
		{
			return GetAccessableWriters(null);
		}

		public IReadSet GetAccessableAnalyzers(string name)
		{
			Query q = Application.CreateQuery(typeof(EntityAnalyzer));

			q.Criterion = q.Field("Repository").IsIn(GetAccessableRepositories());

			if ( name != null )
			{
				q.Criterion &= (q.Field("Name")==name);
			}

			q.OrderByFields.AddOrderBy("Repository", SortType.Ascending);
			q.OrderByFields.AddOrderBy("Name", SortType.Ascending);

			IReadSet result = Application.CreateInheritanceSortedList(q.Execute());

			return result;
		}

		public IReadSet GetAccessableAnalyzers()
		{
			return GetAccessableAnalyzers(null);
		}

		public IReadSet DefaultSystemPartnerLookupList()
		{
			// Returns the live `SystemPartners` query rather than a copy.
			return SystemPartners;
		}

		public IReadSet DefaultTemplatePartnerLookupList()
		{
			return TemplatePartners;
		}

		public void RecalculateLevel()
		{
			// This counts every ancestor of the node, so a root gets 0 here, as the ParentNode
			// setter gives a root 0. Example: a grandchild of a root gets 2 here and 2 from the
			// setter. The two ways of setting Level therefore agree.
			int level = GetNodeHierarchy(true).Count - 1;
			_data["Level"] = level;
		}
		
		public IReadSet GetAccessableContainerizers(string name)
		{
			Query q = Application.CreateQuery(typeof(EntityContainerizer));

			q.Criterion = q.Field("Repository").IsIn(GetAccessableRepositories());

			if ( name != null )
			{
				q.Criterion &= (q.Field("Name")==name);
			}

			q.OrderByFields.AddOrderBy("Repository", SortType.Ascending);
			q.OrderByFields.AddOrderBy("Name", SortType.Ascending);

			IReadSet result = Application.CreateInheritanceSortedList(q.Execute());

			return result;
		}

		public IReadSet GetAccessableContainerizers()
		{
			return GetAccessableContainerizers(null);
		}

		/// <summary>
		/// Declared as an association (`Association=true`, `Second=true`) rather than an
		/// aggregation; `CreateReports` still adds new parts of this node to it.
		/// </summary>
		[PersistentField("Reports"), Relation("ReportsReportsNodeNode", typeof(Reports), Association=true, Second=true), VisibilityContext("Default.TreeNode", 13), Relationship(typeof(Reports), Relation=true, PairField="Node"), ManagedField]
		public IReadSet Reports
		{
			get { return (IReadSet)_data["Reports"]; }
			set { }
		}

		[ManagedField, PersistentField("ArticlePool"), Relation("ArticlePoolArticlePoolNodeNode", typeof(ArticlePool), Association=true, Second=true), VisibilityContext("Default.TreeNode", 30), Relationship(typeof(ArticlePool), Relation=true, PairField="Node")]
		public IReadSet ArticlePool
		{
			get { return  (IReadSet)_data["ArticlePool"]; }
			set { }
		}
		[PersistentField("Preislinien"), Relation("PreislinienPreislinienNodeNode", typeof(Preislinien), Association=true, Second=true), ManagedField, VisibilityContext("Default.TreeNode", 30), Relationship(typeof(Preislinien), Relation=true, PairField="Node")]
		public IReadSet Preislinien
		{
			get { return  (IReadSet)_data["Preislinien"]; }
			set { }
		}
		[Relationship(typeof(PartnerLanguage), Relation=true, PairField="Node"), ManagedField, Relation("PartnerLanguagePartnerLanguageNodeNode", typeof(PartnerLanguage), Association=true, Second=true), PersistentField("PartnerLanguage"), VisibilityContext("Default.TreeNode", 31)]
		public IReadSet PartnerLanguage
		{
			get { return  (IReadSet)_data["PartnerLanguage"]; }
			set { }
		}

		public System.Collections.IDictionary GetSystemVariables()
		{
			System.Collections.IDictionary vars = new System.Collections.Hashtable();

			// With no default system partner, the dictionary stays empty.
			if ( DefaultSystemPartner == null ) return vars;

			// Variables come from the default partner's main location only. A variable name seen
			// twice keeps the later value, because the `Hashtable` indexer overwrites.
			foreach ( VariableInstance vi in DefaultSystemPartner.MainLocation.VariableInstances )
			{
				vars[vi.VariableName] = vi.Value;
			}
			return vars;
		}

		/// <summary>
		/// String keys equal to the names used with `_data` and in the attributes above, including
		/// proxy fields that have no stored entry. Renaming a property means changing its constant
		/// as well.
		/// </summary>
		public class Fields
		{
			public const string Oid = "Oid";
			public const string Name = "Name";
			public const string SubNodes = "SubNodes";
			public const string Users = "Users";
			public const string AccessRights = "AccessRights";
			public const string SystemPartners = "SystemPartners";
			public const string Jobs = "Jobs";
			public const string Mappings = "Mappings";
			public const string ParentNode = "ParentNode";
			public const string MessageBoxes = "MessageBoxes";
			public const string LookupTableTypes = "LookupTableTypes";
			public const string ValueProviders = "ValueProviders";
			public const string Tasks = "Tasks";
			public const string ProcessInstances = "ProcessInstances";
			public const string EventListeners = "EventListeners";
			public const string Channels = "Channels";
			public const string Repositories = "Repositories";
			public const string AllPartners = "AllPartners";
			public const string TradingPartners = "TradingPartners";
			public const string DefaultSystemPartner = "DefaultSystemPartner";
			public const string TemplatePartners = "TemplatePartners";
			public const string DefaultTemplatePartner = "DefaultTemplatePartner";
			public const string NodeHierarchy = "NodeHierarchy";
			public const string EffectiveAccessRight = "EffectiveAccessRight";
			public const string AccessableJobs = "AccessableJobs";
			public const string Counters = "Counters";
			public const string VariableDefinitions = "VariableDefinitions";
			public const string Level = "Level";
			public const string ArticlePool = "ArticlePool";
			public const string Preislinien = "Preislinien";
			public const string PartnerLanguage = "PartnerLanguage";
			public const string Reports = "Reports";

		}
	}
}
