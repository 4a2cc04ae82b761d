/*
 * Describes a stored report that belongs to a node: each property reads or writes one named slot
 * of the framework-supplied _data object, and the attributes map these slots to columns of the
 * Reports table and to UI visibility. The Node reference is mandatory and paired with Node's
 * Reports field, and Initialize uses that collection to give a new report a numbered default name.
 * Formatted output describes a report by its Name.
 */
using Quavito;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
	#region Reports
	[Table("Reports",
			 typeof(Reports))][PersistentClass("Reports", typeof(Quavito.Goma.InstanceTable))]
	[ManagedClass(Application=typeof(Application))]
	[Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
	public class Reports
	{
		#region Fields
		/// <summary>
		/// Injected by the framework through DataField and never assigned here; every property
		/// assumes it is set.
		/// </summary>
		[Quavito.Goma.Attributes.DataField]
		private Quavito.Eva.Core.IData	_data;
		#endregion

		#region managed and persistent properties

		#region Oid
		[PersistentField("Oid")]
		[Column("Oid", Oid = true, Mandatory=true)]
		[ManagedField(Mandatory=true)]
		public System.Guid Oid
		{
			get
			{
				System.Guid val = (System.Guid) _data["Oid"];
				return val;
			}
			set
			{
				_data["Oid"] = value;
			}
		}
		#endregion

		public Application Application
		{
			get { return (Application) _data.Application; }
		}

		#region  Report Data
		/// <summary>
		/// Binary report content, kept in the ReportData slot and column.
		/// </summary>
		[PersistentField("ReportData")]
		[Column("ReportData")]
		[ManagedField]
		public byte[] ReportData
		{
			get
			{
				byte[] val = (byte[]) _data["ReportData"];
				return val;
			}
			set
			{
				_data["ReportData"] = value;
			}
		}
		#endregion

		#region Node
		/// <summary>
		/// Mandatory owning node; the report is marked as a part of it and paired with Node's
		/// Reports collection, which Initialize counts.
		/// </summary>
		[PersistentField("Node")]
		[Relationship(typeof(Node), Part=true, Reference=true, PairField="Reports")]
		[Reference("ReportsReportsNodeNode", typeof(Node), Part = true)]
		[Column("Node_oid", Mandatory = true)]
		[ManagedField(Mandatory = true)]
		public Node Node
		{
			get
			{
				Node val = (Node) _data["Node"];
				return val;
			}
			set
			{
				_data["Node"] = value;
			}
		}
		#endregion

		#region EntryDate
		/// <summary>
		/// Its managed default is given as a date string in the attribute, not as a DateTime value.
		/// </summary>
		[PersistentField("EntryDate")]
		[Column("EntryDate")]
		[ManagedField(Default = "01/01/1980")]
		[VisibilityContext("Default", 3)]
		[VisibilityContext("Detailed.TreeNode", 3)]
		public System.DateTime EntryDate
		{
			get
			{
				System.DateTime val = (System.DateTime) _data["EntryDate"];
				return val;
			}
			set
			{
				_data["EntryDate"] = value;
			}
		}
		#endregion

		#region Name
		[PersistentField("Name")]
		[Column("Name")]
		[ManagedField]
		[VisibilityContext("Default", 10)]
        [VisibilityContext("Lookup", 1)]
		public string Name
		{
			get
			{
				string val = (string) _data["Name"];
				return val;
			}
			set
			{
				_data["Name"] = value;
			}
		}
		#endregion

		#region SourceType
		/// <summary>
		/// Name, SourceType and Output share the same visibility settings: order 10 in the Default
		/// context and 1 in Lookup.
		/// </summary>
		[PersistentField("SourceType")]
		[Column("SourceType")]
		[ManagedField]
		[VisibilityContext("Default", 10)]
        [VisibilityContext("Lookup", 1)]
		public string SourceType
		{
			get
			{
                string val = (string)_data["SourceType"];
				return val;
			}
			set
			{
				_data["SourceType"] = value;
			}
		}
		#endregion

		#region Output
		[PersistentField("Output")]
		[Column("Output")]
		[ManagedField]
		[VisibilityContext("Default", 10)]
        [VisibilityContext("Lookup", 1)]
		public string Output
		{
			get
			{
                string val = (string)_data["Output"];
				return val;
			}
			set
			{
				_data["Output"] = value;
			}
		}
		#endregion

		#region LastChangeDate
		[PersistentField("LastChangeDate")]
		[Column("LastChangeDate")]
		[ManagedField(Default = "01/01/1980")]
		[VisibilityContext("Default", 4)]
		public System.DateTime LastChangeDate
		{
			get
			{
				System.DateTime val = (System.DateTime) _data["LastChangeDate"];
				return val;
			}
			set
			{
				_data["LastChangeDate"] = value;
			}
		}
		#endregion

		#endregion

		#region managed methods
		/// <summary>
		/// The method is private but is marked for the framework to call as the initialization
		/// step.
		/// </summary>
		[ManagedMethod(MethodType.Initialize)]
		private void Initialize()
		{
			// Requires Node to be set before initialization, since it reads Node.Reports. The
			// number is one more than the count at that moment, so a node with two reports gives
			// "New Report 3".
			Name = "New Report " + (Node.Reports.Count + 1);
		}


		#endregion

		#region Fields
		/// <summary>
		/// Sub Class that contains constants for the names of persistent and managed fields.
		/// </summary>
		public class Fields
		{
            /// <summary>The name for the Oid field</summary>
            public const string Oid = "Oid";
            ///<summary>The name for the Name field</summary>
            public const string Name = "Name";
            /// <summary>The name for the Node field</summary>
			public const string Node = "Node";
            /// <summary>The name for the ReportData field</summary>
			public const string ReportData = "ReportData";
            /// <summary>The name for the EntryDate field</summary>
			public const string EntryDate = "EntryDate";
            /// <summary>The name for the LastChangeDate field</summary>
			public const string LastChangeDate = "LastChangeDate";
            /// <summary>The name for the SourceType field</summary>
            public const string SourceType = "SourceType";
            /// <summary>The name for the Output field</summary>
            public const string Output = "Output";
		}
		#endregion

	}
	#endregion
}
