/*
 * Stores, for each Partner, a persisted rule that pairs five document attributes with a standard
 * and a special mapping, and scores how well a Document fits that rule. Each attribute field holds
 * either an exact value or "*", which is also its default, so a new rule accepts any value.
 * CalcDocMatch passes each Document attribute to MatchVal together with the rule's value and a bit
 * position. MatchVal fails on a mismatch, accepts "*" without setting a bit, and sets the bit on
 * an exact match, and the collected bits form the score. GetNodeMappings supplies the choices for
 * both mapping fields from the Partner's node.
 */
using System;
using System.Collections.Specialized;

using Quavito.Eva;
using Quavito.Eva.Attributes;

using Quavito.Services;

using Quavito.Goma;
using Quavito.Goma.Attributes;

using Quavito.Collections;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;


namespace ixneVio.Data
{
	[ PersistentClass("DocMatch", typeof(Quavito.Goma.InstanceTable)) ]
	[ Table("DocMatch", typeof(DocMatch)) ]
    [ManagedClass(Application = typeof(Application))]
	public class DocMatch
	{
		[Quavito.Goma.Attributes.DataField] private Quavito.Eva.Core.IData _data;
		#region IBinding Elements

		public Application Application 
		{ 
			get { return (Application) _data.Application; }
		}

		#endregion

		[ PersistentField("Oid") ]
		[ Column("Oid", Oid = true, Mandatory = true) ]
        [ManagedField()]
		private Guid Oid
		{ 
			get { Guid oid = (Guid)_data["Oid"]; return oid; }
			set { _data["Oid"] = value; }
		}

		[Reference("DocMatchDocMatchesPartnerPartner", typeof(Partner), Part = true)]
		[PersistentField("Partner")]
		[Column("Partner_oid", Mandatory = true)]
		[ManagedField(Mandatory = true)]
		[Relationship(typeof(Partner), Part = true, Reference = true, PairField = "DocMatches")]
		public Partner Partner
		{
			get { Partner node = (Partner) _data["Partner"]; return node; }
			set { _data["Partner"] = value; }
		}

		[Column("DocType")]
		[PersistentField("DocType")]
        [ManagedField(Default = "*")]
		[VisibilityContext("Default", 1)]
		[VisibilityContext("Detailed", 1)]
		public string DocType
		{
			get { string val = (string)_data["DocType"]; return val; }
			set { _data["DocType"] = value; }
		}

		[Column("DocSubType")]
		[PersistentField("DocSubType")]
        [ManagedField(Default = "*")]
		[VisibilityContext("Detailed", 2)]
		public string DocSubType
		{
			get { string val = (string)_data["DocSubType"]; return val; }
			set { _data["DocSubType"] = value; }
		}

		[Column("StandardMain")]
		[PersistentField("StandardMain")]
        [ManagedField(Default = "*")]
		[VisibilityContext("Default", 3)]
		[VisibilityContext("Detailed", 3)]
		public string StandardMain
		{
			get { string val = (string)_data["StandardMain"]; return val; }
			set { _data["StandardMain"] = value; }
		}

		[Column("StandardSub")]
		[PersistentField("StandardSub")]
        [ManagedField(Default = "*")]
		[VisibilityContext("Detailed", 5)]
		public string StandardSub
		{
			get { string val = (string)_data["StandardSub"]; return val; }
			set { _data["StandardSub"] = value; }
		}

		[Column("StandardVersion")]
		[PersistentField("StandardVersion")]
        [ManagedField(Default = "*")]
		[VisibilityContext("Default", 4)]
		[VisibilityContext("Detailed", 4)]
		public string StandardVersion
		{
			get { string val = (string)_data["StandardVersion"]; return val; }
			set { _data["StandardVersion"] = value; }
		}

		[Column("PartnerMatchString")]
		[ManagedField]
		[PersistentField("PartnerMatchString")]
		[VisibilityContext("Default", 6)]
		[VisibilityContext("Detailed", 6)]
		public string PartnerMatchString
		{
			get { string val = (string)_data["PartnerMatchString"]; return val; }
			set { _data["PartnerMatchString"] = value; }
		}

		[ ManagedMethod(MethodType.Delete) ]
		public void Delete()	
		{
			// Hands deletion to the data store; the attribute marks this as the managed delete
			// operation.
			_data.Delete();
		}

		[PersistentField("StandardMapping")]
		[Column("StandardMapping_oid")]
		[VisibilityContext("Default", 7)]
		[VisibilityContext("Detailed", 7)]
		[ManagedField(LookupField = true), ValueSet("GetNodeMappings", ImplicitValidation=false)]
		[Reference("DocMatchDocMatchMapDefStandardMapping", typeof(MapDef), Association = true, First = true, Bidirectional = false)]
		[Relationship(typeof(MapDef), Reference = true)]
		public MapDef StandardMapping
		{
			get { MapDef val = (MapDef)_data["StandardMapping"]; return val; }
			set { _data["StandardMapping"] = value; }
		}

		[PersistentField("SpecialMapping")]
		[Column("SpecialMapping_oid")]
		[VisibilityContext("Default", 8)]
		[VisibilityContext("Detailed", 8)]
		[ManagedField(LookupField = true), ValueSet("GetNodeMappings", ImplicitValidation=false)]
		[Reference("DocMatchDocMatchMapDefSpecialMapping", typeof(MapDef), Association = true, First = true, Bidirectional = false)]
		[Relationship(typeof(MapDef), Reference = true)]
		public MapDef SpecialMapping
		{
			get { MapDef val = (MapDef)_data["SpecialMapping"]; return val; }
			set { _data["SpecialMapping"] = value; }
		}

		/// <summary>
		/// Named by the ValueSet attributes of StandardMapping and SpecialMapping, so both offer
		/// the mappings of the Partner's node. Partner and Partner.Node must be non-null when it is
		/// called.
		/// </summary>
		public IReadSet GetNodeMappings()
		{
			return Partner.Node.Mappings;
		}

		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Partner = "Partner";
			public const string DocType = "DocType";
			public const string DocSubType = "DocSubType";
			public const string StandardMain = "StandardMain";
			public const string StandardSub = "StandardSub";
			public const string StandardVersion = "StandardVersion";
			public const string PartnerMatchString = "PartnerMatchString";
			public const string StandardMapping = "StandardMapping";
			public const string SpecialMapping = "SpecialMapping";
		}

		public int CalcDocMatch(Document d)
		{
			//Return a number to be used in sorting matching records. The relative order is DT, DST, M, S and V
			//First, if any of these attributes does not return true on an equality test, the method returns -1
			//If all of them return true on equality test, we use a BitVector and do a logical OR of attributes
			BitVector32 bv = new BitVector32(0);
			// Bits 15, 13, 11, 9 and 7 are 32768, 8192, 2048, 512 and 128. Each one exceeds the
			// sum of all lower ones (8192 + 2048 + 512 + 128 = 10880), so an exact DocType alone
			// outranks exact matches on all four other attributes.
			if (!MatchVal(d.DocType, DocType, 15, ref bv))
				return -1;
			if (!MatchVal(d.DocSubType, DocSubType, 13, ref bv))
				return -1;
			if (!MatchVal(d.StandardMain, StandardMain, 11, ref bv))
				return -1;
			if (!MatchVal(d.StandardSub, StandardSub, 9, ref bv))
				return -1;
			if (!MatchVal(d.StandardVersion, StandardVersion, 7, ref bv))
				return -1;
			// All five wildcards give 0, which is still a match and distinct from -1. An exact
			// DocType and StandardMain with the rest "*" give 32768 + 2048 = 34816.
			return bv.Data;
		}

		protected bool MatchVal(string val, string match, int bit_no, ref BitVector32 bv)
		{
			// Checked before the wildcard, so a Document value of "*" against a rule value of "*"
			// counts as exact and sets the bit. Two nulls also match exactly, but a null rule
			// value against any other value fails.
			if (val == match)
			{
				// The indexer takes a mask, so 1 << bit_no sets that single bit; for bit_no 15 the
				// mask is 32768.
				bv[1 << bit_no] = true;
				return true;
			}
			else if (match == "*")
			{
				return true;
			}
			return false;
		}
	}
}
