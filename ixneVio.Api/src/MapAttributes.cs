using System;


namespace ixneVio.Api
{
	/// <summary>
	/// Attributes that describe the members of map objects. MetaItem.LoadAttributes reads them by
	/// their exact type, and MetaTypeGenerator picks their constructors by the runtime types of
	/// the arguments (int, MapSizeOverflow, Type, bool, string, HandlingType).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapSizeAttribute : Attribute
	{
		public int Size;
		public MapSizeOverflow Overflow = MapSizeOverflow.Error;

		public MapSizeAttribute(int size)
		{
			Size = size;
		}

		public MapSizeAttribute(int size, MapSizeOverflow overflow)
		{
			Size = size;
			Overflow = overflow;
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapMinOccursAttribute : Attribute
	{
		public int Occurs;

		public MapMinOccursAttribute(int occurs)
		{
			Occurs = occurs;
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapMaxOccursAttribute : Attribute
	{
		public int Occurs;

		public MapMaxOccursAttribute(int occurs)
		{
			Occurs = occurs;
		}
	}

	/// <summary>
	/// The element type of a list member, which the declared IList type does not carry.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapListTypeAttribute : Attribute
	{
		public Type ListType;

		public MapListTypeAttribute(Type listType)
		{
			ListType = listType;
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapIgnoreAttribute : Attribute
	{
		public bool Ignore = true;
		public MapIgnoreScope Scope = MapIgnoreScope.Full;
	}

	/// <summary>
	/// On a class: its base class members are left out of the meta tree.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property)]
	public class MapIgnoreBaseAttribute : Attribute
	{
		public bool IgnoreBase = true;

		public MapIgnoreBaseAttribute()
		{
		}

		public MapIgnoreBaseAttribute(bool ignoreBase)
		{
			IgnoreBase = ignoreBase;
		}
	}

	/// <summary>
	/// Marks the first member of a group; reading it starts a new group item.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapTriggerAttribute : Attribute
	{
		public bool Trigger = true;
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapRequiredAttribute : Attribute
	{
		public bool Required = true;
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapXmlHandlingAttribute : Attribute
	{
		public enum HandlingType
		{
			Normal = 0,
			None,
			Attribute,
			AttributeOnly,
			AttributeOrElement,
			Element,
			ValueOnly,
			WriteValue,
			NoWrite,
			IgnoreOnWrite,
			RawData
		}

		public HandlingType Handling;

		public MapXmlHandlingAttribute(HandlingType handling)
		{
			Handling = handling;
		}
	}

	/// <summary>
	/// Binds a member to a document frame variable. Checked with 'is', so it may be subclassed.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapFrameValueAttribute : Attribute
	{
		public string FrameValueName;
		public bool AsString = true;

		public MapFrameValueAttribute(string frameValueName)
		{
			FrameValueName = frameValueName;
		}

		public MapFrameValueAttribute(string frameValueName, bool asString)
		{
			FrameValueName = frameValueName;
			AsString = asString;
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapFormatAttribute : Attribute
	{
		public string FormatString;
		public MapFormatScope FormatScope = MapFormatScope.ReadWrite;
		public bool InvariantCulture;

		public MapFormatAttribute(string formatString)
		{
			FormatString = formatString;
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapSupressRecordTagAttribute : Attribute
	{
		public bool SupressRecordTag = true;
		public string EndCondition;
	}

	/// <summary>
	/// Marks the member that holds the interchange header (UNB, ISA) of a document.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapInterchangeRecordAttribute : Attribute
	{
		public bool IsInterchange = true;

		public MapInterchangeRecordAttribute()
		{
		}

		public MapInterchangeRecordAttribute(bool isInterchange)
		{
			IsInterchange = isInterchange;
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapSignificantWhitespaceAttribute : Attribute
	{
		public bool IsWhitespaceSignificant = true;
	}

	/// <summary>
	/// The name a member has in the external format, where it differs from the member name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class MapExternalNameAttribute : Attribute
	{
		public string ExternalName;

		public MapExternalNameAttribute(string externalName)
		{
			ExternalName = externalName;
		}
	}

	/// <summary>
	/// Marks a public method of an IMapFunctionExtender plug-in as callable from a mapping.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class MappingFunctionAttribute : Attribute
	{
	}
}
