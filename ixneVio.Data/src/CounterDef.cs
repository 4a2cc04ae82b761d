/*
 * Persisted definition of a named counter attached to a Node: its first value, maximum, increment
 * and overflow rule. It also holds a container of CounterValue parts, each tracking one running
 * value that reads these settings when it advances. CreateCounterValue adds a new part to that
 * container, and FindCounterValue looks one up by RefName. CanDelete reports true only when the
 * node grants CanEditJobs.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;

namespace ixneVio.Data
{
[Resource("SingleIcon", Quavito.Eva.ResourceType.Image, "CounterDefSingleIcon")]
[Table("CounterDef", typeof(CounterDef))]
[PersistentClass("CounterDef", typeof(Quavito.Goma.InstanceTable))]
[ManagedClass(Application = typeof (Application))]
[Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
public class CounterDef
{
	[DataField]
	private IData _data;

	#region Properties
	[PersistentField("Oid")]
	[ManagedField(Mandatory=true)]
	[Column("Oid", Oid=true, Mandatory=true)]
	private Guid Oid
	{
		get { return (Guid) _data["Oid"]; }
		set { _data["Oid"] = value; }
	}

	public Application Application
	{
		get { return (Application) _data.Application; }
	}
	[Reference("CounterDefCountersNodeNode", typeof(Node), Part=true)] 
	[Column("Node_oid", Mandatory=true)]
	[PersistentField("Node")]
	[ManagedField(Mandatory=true)]
	[Relationship(typeof(Node), Reference=true, Part=true, PairField="Counters")]
	public Node Node
	{
		get { return (Node) _data["Node"]; }
		set { _data["Node"] = value; }
	}
	/// <summary>
	/// The setter ignores its argument; CreateCounterValue adds entries through _data.Relations
	/// instead.
	/// </summary>
	[VisibilityContext("Default.TreeNode", 10)]
	[Relation("CounterValueValuesCounterDefCounterDef", typeof(CounterValue), Aggregation=true)]
	[PersistentField("Values")]
	[ManagedField()]
	[Relationship(typeof(CounterValue), Container=true, Relation=true, PairField="CounterDef")]
	public Quavito.Collections.IReadSet Values
	{
		get { return (Quavito.Collections.IReadSet) _data["Values"]; }
		set { }
	}

	/// <summary>
	/// Mandatory lookup field, also named as the formatter's describing field.
	/// </summary>
	[Column("Name", Mandatory=true)]
	[ManagedField(Mandatory=true, LookupField=true)]
	[PersistentField("Name")]
	[VisibilityContext("Default", 10)]
	public string Name
	{
		get { return (string) _data["Name"]; }
		set { _data["Name"] = value; }
	}
	/// <summary>
	/// The column is named _Public while the data key stays Public.
	/// </summary>
	[Column("_Public")]
	[PersistentField("Public")]
	[ManagedField()]
	[VisibilityContext("Default", 20)]
	public Boolean Public
	{
		get { return (Boolean) _data["Public"]; }
		set { _data["Public"] = value; }
	}
	/// <summary>
	/// The value a new CounterValue starts from, and the value an overflow resets to under
	/// ReInitialize; defaults to 1.
	/// </summary>
	[Column("FirstValue", Mandatory=true)]
	[PersistentField("FirstValue")]
	[ManagedField(Mandatory=true, Default=1)]
	[VisibilityContext("Default", 30)]
	public Int64 FirstValue
	{
		get { return (Int64) _data["FirstValue"]; }
		set { _data["FirstValue"] = value; }
	}
	#endregion

	#region Managed Methods
	[ManagedMethodAttribute(MethodType.CanDelete)]
	public bool CanDelete()
	{
		// Deleting a definition needs the CanEditJobs right on its node.
		if(this.Node.HasRight("CanEditJobs"))
			return true;

		return false;
	}
	[ManagedMethodAttribute(MethodType.Delete)]
	public void Delete()
	{
		_data.Delete();
	}
	/// <summary>
	/// The highest value CounterValue.CalculateNextValue may store; the default 9999999 allows
	/// seven digits.
	/// </summary>
	[Column("Max", Mandatory=true)]
	[PersistentField("Max")]
	[ManagedField(Mandatory=true, Default=9999999)]
	[VisibilityContext("Default", 40)]
	public Int64 Max
	{
		get { return (Int64) _data["Max"]; }
		set { _data["Max"] = value; }
	}
	/// <summary>
	/// Added to the current value on each step; it is an Int32, widened to Int64 when added.
	/// </summary>
	[Column("Increment", Mandatory=true)]
	[PersistentField("Increment")]
	[ManagedField(Mandatory=true, Default=1)]
	[VisibilityContext("Default", 50)]
	public Int32 Increment
	{
		get { return (Int32) _data["Increment"]; }
		set { _data["Increment"] = value; }
	}
	/// <summary>
	/// Selects what CounterValue does once the next value would exceed Max; defaults to
	/// ReInitialize.
	/// </summary>
	[Column("OverflowHandling")]
	[PersistentField("OverflowHandling")]
	[ManagedField(Default=CounterOverflowHandling.ReInitialize)]
	public CounterOverflowHandling OverflowHandling
	{
		get { return (CounterOverflowHandling) _data["OverflowHandling"]; }
		set { _data["OverflowHandling"] = value; }
	}

	[ManagedMethodAttribute(MethodType.Create, Property="Values")]
	public CounterValue CreateCounterValue()
	{
		// The part is created with this definition as owner and then explicitly added to the
		// Values relation in _data.
		CounterValue result = (CounterValue) Application.CreatePart(typeof(CounterValue), this);
		_data.Relations["Values"].Add(result);
		return result;
	}
	public CounterValue FindCounterValue(string refKey)
	{
		// Searches only this definition's Values for a RefName equal to refKey; the as cast yields
		// null if the found object is not a CounterValue.
		return Application.FindObject(this.Values, "RefName", refKey) as CounterValue;
	}
	#endregion

	public class Fields
	{
		internal const string Oid = "Oid";
		public const string Node = "Node";
		public const string Values = "Values";
		public const string Name = "Name";
		public const string Public = "Public";
		public const string FirstValue = "FirstValue";
		public const string Max = "Max";
		public const string Increment = "Increment";
		public const string OverflowHandling = "OverflowHandling";
	}
}
}
