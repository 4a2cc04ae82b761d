/*
 * Formats enum values as localized names, falling back to the plain member name.
 */
using System;

namespace Quavito.Eva.Core.Formatters
{
	public class EnumFormatter : FieldFormatter
	{
		public EnumFormatter(CreationContext context) : base(context)
		{
			// Non-enum fields are rejected up front, because every later step calls Enum.GetName
			// on the field's type.
			if (!MetaField.Type.IsEnum)
			{
				throw new ArgumentException(
					"This formatter accepts enum typed meta-fields only.", "context");
			}
		}
		public override string FormatValue(FormatType type, object value)
		{
			string result = "";
			if (value != null)
			{
				string resourceId = GetResourceId(value);
				result = MetaField.Application.ResolveResourceString(resourceId);
				// A result equal to its id is taken to mean the resource was not found, so the
				// plain member name is used instead.
				if (resourceId == result) {
					result = Enum.GetName(MetaField.Type, value); }
			}
			return result;
		}
		private string GetResourceId(object value)
		{
			string resourceId = null;
			// The attributes are read from the enum member's field, so each member may carry its own
			// EnumName resource.
			string memberName = Enum.GetName(MetaField.Type, value);
			System.Reflection.FieldInfo memberField = memberName == null ? null : MetaField.Type.GetField(memberName);
			foreach (Attribute attr in (memberField == null ? new object[0] : memberField.GetCustomAttributes(false)))
			{
				Attributes.ResourceAttribute res = attr as Attributes.ResourceAttribute;
				if (res != null && res.Name == "EnumName")
				{
					resourceId = res.Id;
					break;
				}
			}
			if (resourceId == null)
			{
				// Without an EnumName resource on the member, the id is built from "@", the enum
				// type name, a dot and the member name; for example, Color.Red gives @Color.Red.
				resourceId = "@" + MetaField.Type.Name + "." + Enum.GetName(MetaField.Type, value);
			}
			return resourceId;
		}
	}
}
