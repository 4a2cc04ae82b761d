/*
 * Persists a job definition that belongs to a Node, storing the job itself as serialized bytes in
 * `JobBytes` along with its name, version and audit fields. `Job` deserializes those bytes on
 * first access and caches the result in `_job`. `SaveJob` copies the cached job's metadata back
 * and reserializes it. `Refresh`, which also runs when the data is rolled back, drops the cache so
 * that the next read parses the stored bytes again. The version is kept both as a `Version` object
 * and as a normalized string.
 */
using System;
using System.IO;

using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;

using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.Data
{
	#region JobDef class

	[ManagedClass(Application=typeof(Application))]
	[PersistentClass("JobDef", typeof(Quavito.Goma.InstanceTable))]
	[Table("JobDef",typeof(JobDef))]
	[Resource("SingleIcon",ResourceType.Icon,"JobDefSingleIcon")]
	[Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter),"DescribingField=Name")]
	public class JobDef: IComparable
	{

		#region Members

		[DataField] private IData _data;
		/// <summary>
		/// Cached job object that is not persisted; null means `Job` will rebuild it from
		/// `JobBytes` on its next read.
		/// </summary>
		private IJob _job;

		#endregion
		#region Properties

		[PersistentField("Oid"), 
		 ManagedField, 
		 Column("Oid",Oid=true,Mandatory=true)]
		public System.Guid Oid
		{
			set { _data["Oid"] = value; }
			get { return (System.Guid) _data["Oid"]; }
		}

		public Application Application
		{
			get { return (Application) _data.Application; }
		}

		[PersistentField("Node"),
		 ManagedField(Mandatory=true),
		 VisibilityContext("Lookup",2),
		 Relationship(typeof(Node),Part=true,Reference=true,
					  PairField="Jobs"),
		 Column("Node_oid",Mandatory=true),
		 Reference("JobDefJobDefsNodeNode", typeof(Node), Part=true)]
		public  Node Node
		{
			set { _data["Node"] = value; }
			get { return (Node) _data["Node"]; }
		}


		[PersistentField("Owner"),
		 ManagedField(Mandatory=true),
		 VisibilityContext("Default",40),
		 Relationship(typeof(User), Reference=true),
		 Column("Owner_oid",Mandatory=true),
		 Reference("JobDefJobDefUserOwner",typeof(User),
					Association=true, First=true,
					Bidirectional=false)]		
		public User Owner
		{
			set { _data["Owner"] = value; }
			get { return (User) _data["Owner"]; }
		}

		[PersistentField("Name"),
		 ManagedField,
		 VisibilityContext("Lookup",1),
		 VisibilityContext("Default",10),
		 Column("Name")]
		public string Name
		{
			set { _data["Name"] = value; }
			get { return (string) _data["Name"]; }
		}

		[PersistentField("Flags"),
		 ManagedField,
		 Column("Flags")]
		public JobDefFlags Flags
		{
			set { _data["Flags"] = value; }
			get { return (JobDefFlags) _data["Flags"]; }
		}

		/// <summary>
		/// Not a persistent field, so after a load it can be null; the getter then parses
		/// `VersionString` on every read without storing the result. The setter needs a non-null
		/// value and keeps both fields in step.
		/// </summary>
		[ManagedField]
		public Version Version
		{
			set
			{
				_data["Version"] = value;
				_data["VersionString"] = value.ToString();
			}
			get
			{
				Version ver = (Version)_data["Version"];
				if (ver == null && VersionString != null && VersionString.Length > 0)
					ver = new Version(VersionString);
                return ver;
			}
		}

		[PersistentField("Description"),
		 ManagedField,
		 VisibilityContext("Default",20),
		 Column("Description")]
		public string Description
		{
			set { _data["Description"] = value; }
			get { return (string) _data["Description"]; }
		}


		[PersistentField("JobBytes"),
		 ManagedField, 
		 Column("JobBytes")]
		public byte[] JobBytes
		{
			set { _data["JobBytes"] = value; }
			get { return (byte[]) _data["JobBytes"]; }
		}


		[PersistentField("VersionString"),
		 ManagedField,
		 VisibilityContext("Default",35),
		 Column("VersionString")]
		public string VersionString
		{
			// Parses the value and stores its normalized text, so "01.2" is stored as "1.2". A
			// string that `Version` cannot parse throws before either field is written.
			set
			{
				Version ver = new Version(value);
				value = ver.ToString();
				_data["Version"] = ver;
				_data["VersionString"] = value;
			}
			get
			{
				return (string)_data["VersionString"];
			}
		}

		[PersistentField("LastModified"), 
		 ManagedField(Default="01/01/1980"),
		 Column("LastModified"),
		 VisibilityContext("Default",50)]
		public System.DateTime LastModified
		{
			set { _data["LastModified"] = value; }
			get { return (System.DateTime) _data["LastModified"]; }
		}

		[PersistentField("LastModifiedBy"),
		 ManagedField,
		 VisibilityContext("Default",60),
		 Relationship(typeof(User), Reference=true),
		 Column("LastModifiedBy_oid"),
		 Reference("JobDefJobDefUserLastModifiedBy", 
					typeof(User),Association=true,
					First=true,Bidirectional=false)]
		public User LastModifiedBy
		{
			set { _data["LastModifiedBy"] = value; }
			get { return (User) _data["LastModifiedBy"]; }
		}


		#endregion
		#region ManagedMethods

		/// <summary>
		/// Instances are created by the managed framework, which then calls `Initialize`.
		/// </summary>
		private JobDef() {}

		/// <summary>
		/// Sets defaults for a new definition. The name counts the node's existing jobs, so with 2
		/// jobs it becomes "New Job 3"; after a deletion such names can repeat. It also subscribes
		/// to rollbacks so that the cache is dropped.
		/// </summary>
		[ManagedMethod(MethodType.Initialize)]
		private void Initialize()
		{
			Owner = Application.User;
			Name = "New Job " + (Node.Jobs.Count + 1);
			Version = new Version("1.0.1.1");
			LastModified = DateTime.Now;
			LastModifiedBy = Application.User;

			_data.RolledBack += new Quavito.Eva.Core.Persistence.DataEventHandler(_data_RolledBack);
		}

		/// <summary>
		/// Does nothing unless a job is cached. It copies the metadata from the job first and then
		/// replaces `JobBytes` with the job's serialized form; changes made only through `Job` are
		/// lost unless this method runs.
		/// </summary>
		public void SaveJob()
		{
			if (_job==null) return;
			Name		 = _job.Name;
			Version		 = _job.Version;
			Description  = _job.Description;
			LastModified = DateTime.Now;
			LastModifiedBy = Application.User;
			MemoryStream ms = new MemoryStream();
			_job.Save(ms);
			JobBytes = ms.ToArray();
			ms.Close();
		}

		/// <summary>
		/// Deletion depends only on the owning node granting "CanDeleteJobs"; owner and flags are
		/// not checked.
		/// </summary>
		[ManagedMethod(MethodType.CanDelete)]
		public bool CanDelete()
		{
			if (Node.HasRight("CanDeleteJobs"))
			{
				return true;
			}
			return false;
		}
	
		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}

		/// <summary>
		/// Discards the cached job, and with it any unsaved edits made through `Job`.
		/// </summary>
		[ManagedMethod(MethodType.Refresh)]
		public void Refresh()
		{
			_job = null;
		}

		private void _data_RolledBack(object sender, Quavito.Eva.Core.Persistence.DataEventArgs e)
		{
			Refresh();
		}
		
        #endregion
		#region IComparable members

		/// <summary>
		/// Anything that is not a JobDef, including null, sorts before this object. Otherwise the
		/// order is by `Name` through `string.Compare`, where a null name sorts before any string.
		/// </summary>
		public int CompareTo(object obj)
		{
			JobDef other = (obj as JobDef);
			if (other == null)
				return 1;
			return string.Compare(Name, other.Name);
		}
		#endregion
		#region Non Data Properties

		[PersistentField("IsPublic"),
		 ManagedField,
		 VisibilityContext("Default",30),
		 Column("IsPublic")]
		public bool IsPublic
		{
			set { _data["IsPublic"] = value; }
			get { return (bool)_data["IsPublic"]; }
		}

		public IJob Job
		{
			// Replaces only the cache; `JobBytes` is unchanged until `SaveJob` runs.
			set { _job = value; }
			get
			{
                if (_job != null) return _job;
				// With no stored bytes the result is null and nothing is cached, so the check runs
				// again on the next read.
				if (JobBytes == null || JobBytes.Length == 0)
					return null;
                MemoryStream ms = new MemoryStream(JobBytes);
				ms.Seek(0,SeekOrigin.Begin);
				XmlSerializer serializer = new XmlSerializer();
				_job = (IJob) serializer.Deserialize(ms);
				ms.Close();

				return _job;
			}
		}

		/// <summary>
		/// Fills the cache from `JobBytes` using `LazySerializer` instead of `XmlSerializer`; later
		/// `Job` reads return this object. With empty bytes the existing cache is left as it is.
		/// </summary>
		public void LoadOldMapping()
		{
			if (JobBytes == null || JobBytes.Length == 0)
				return;
			MemoryStream ms = new MemoryStream(JobBytes);
			_job = (IJob) LazySerializer.Deserialize(ms);
			ms.Close();
		}
		#endregion

		#region Flags enum
		/// <summary>
		/// Bit flags that can be combined; `All` sets all of the lower 16 bits.
		/// </summary>
		public enum JobDefFlags
		{
			None = 0,
			Test = 0x01,
			Active = 0x02,
			All = 0xffff
		}
		#endregion


		/// <summary>
		/// Field-name constants that match the keys used with `_data`.
		/// </summary>
		public class Fields
		{
			public const string Oid = "Oid";
			public const string Node = "Node";
			public const string Owner = "Owner";
			public const string Name = "Name";
			public const string Flags = "Flags";
			public const string Version = "Version";
			public const string Description = "Description";
			public const string JobBytes = "JobBytes";
			public const string VersionString = "VersionString";
			public const string LastModified = "LastModified";
			public const string LastModifiedBy = "LastModifiedBy";
			public const string IsPublic = "IsPublic";
		}
	}
	#endregion
}
