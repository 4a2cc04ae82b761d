/*
 * One running value of a CounterDef, identified by RefName and stored in CurrentValue. Initialize
 * seeds it from the definition's FirstValue. CalculateNextValue advances it by the definition's
 * Increment and, past Max, hands over to CalculateOverflow, which either resets or throws
 * according to OverflowHandling.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;

namespace ixneVio.Data
{
[Table("CounterValue", typeof(CounterValue))]
[PersistentClass("CounterValue", typeof(Quavito.Goma.InstanceTable))]
[ManagedClass(Application = typeof (Application))]
[Formatter(typeof(DefaultClassFormatter), "DescribingField=RefName")]
public class CounterValue
{
	[DataField]
	private IData _data;

	#region Properties
	[Column("Oid", Oid=true, Mandatory=true)]
	[PersistentField("Oid")]
	[ManagedField(Mandatory=true)]
	private Guid Oid
	{
		get { return (Guid) _data["Oid"]; }
		set { _data["Oid"] = value; }
	}

	public Application Application
	{
		get { return (Application) _data.Application; }
	}
	[Reference("CounterValueValuesCounterDefCounterDef", typeof(CounterDef), Part=true)] 
	[Column("CounterDef_oid", Mandatory=true)]
	[PersistentField("CounterDef")]
	[ManagedField(Mandatory=true)]
	[Relationship(typeof(CounterDef), Reference=true, Part=true, PairField="Values")]
	public CounterDef CounterDef
	{
		get { return (CounterDef) _data["CounterDef"]; }
		set { _data["CounterDef"] = value; }
	}
	[Column("RefName", Mandatory=true)]
	[PersistentField("RefName")]
	[ManagedField(Mandatory=true, Default="Default")]
	[VisibilityContext("Default", 10)]
	public string RefName
	{
		get { return (string) _data["RefName"]; }
		set { _data["RefName"] = value; }
	}
	#endregion


	#region Managed Methods
	[ManagedMethodAttribute(MethodType.Delete)]
	public void Delete()
	{
		_data.Delete();
	}
	#endregion
	[Column("CurrentValue", Mandatory=true)]
	[PersistentField("CurrentValue")]
	[ManagedField(Mandatory=true)]
	[VisibilityContext("Default", 20)]
	public Int64 CurrentValue
	{
		get { return (Int64) _data["CurrentValue"]; }
		set { _data["CurrentValue"] = value; }
	}

	[ManagedMethodAttribute(MethodType.Initialize)]
	protected void Initialize()
	{
		// CounterDef must be set before this runs, since the start value is read from it.
		this.CurrentValue = this.CounterDef.FirstValue;
	}

	#region Logic
	public Int64 CalculateNextValue()
	{
		// Example with Increment 1 and Max 9999999: from 9999998 the sum 9999999 is stored and
		// returned; from 9999999 the sum 10000000 exceeds Max and goes to overflow handling
		// without being stored.
		Int64 nextValue = this.CurrentValue;

		nextValue += this.CounterDef.Increment;
		if(nextValue <= this.CounterDef.Max)
		{
			this.CurrentValue = nextValue;
			return nextValue;
		}
		else
		{
			return this.CalculateOverflow(nextValue);
		}
	}

	protected Int64 CalculateOverflow(Int64 overflowValue)
	{
		// -1 is what a handling value not covered by a case stores and returns.
		Int64 result = -1;
		switch(this.CounterDef.OverflowHandling)
		{
			case CounterOverflowHandling.ReInitialize:
				// The reset returns FirstValue itself, not FirstValue plus Increment, so after the
				// overflow above a counter with FirstValue 1 yields 1.
				result = this.CounterDef.FirstValue;
				break;
			case CounterOverflowHandling.FailError:
				// Throwing here leaves CurrentValue unchanged, so the counter stays at its last
				// stored value.
				throw new System.Exception("CounterOverflow " + this.CounterDef.Name + ": Next Value " + overflowValue.ToString() + " exceeds limit " + this.CounterDef.Max.ToString());
		}
		this.CurrentValue = result;
		return result;
	}
	#endregion	
	public class Fields
	{
		internal const string Oid = "Oid";
		public const string CounterDef = "CounterDef";
		public const string RefName = "RefName";
		public const string CurrentValue = "CurrentValue";
	}
}
}
