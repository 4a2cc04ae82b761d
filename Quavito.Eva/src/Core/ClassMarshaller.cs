using System;
using System.Text;
using System.Globalization;

using Quavito.Collections;
using Quavito.Reflection;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides convenient capabilites for managing objects serialized as text.
	/// </summary>
	public sealed class ClassMarshaller : IClassMarshaller
	{
		private readonly Application _application;

		/// <summary>
		/// Creates new marshaller.
		/// </summary>
		/// <param name="application">Application</param>
		public ClassMarshaller(Application application)
		{
			if (application == null)
				throw new ArgumentNullException("application");

			_application = application;
		}

		/// <summary>
		/// Creates new marshaller.
		/// </summary>
		/// <param name="metaClass">Meta class</param>
        [Obsolete("This constructor is obsolete. Please provide an application instead of a meta-class.", false)]
		public ClassMarshaller(IMetaClass metaClass)
		{
			if (metaClass == null)
				throw new ArgumentNullException("metaClass");

			_application = metaClass.Application;
		}

		#region IClassMarshaller Members

		/// <summary>
		/// Serializes instance.
		/// </summary>
		/// <param name="instance">Instance to serialize</param>
		/// <returns>Serialized instance</returns>
		/// <exception cref="ArgumentNullException">Thrown if instance is null</exception>
		/// <exception cref="FormatException">Thrown if instance cannot be serialized</exception>
		public string Serialize(object instance)
		{
			return Serialize(instance, false);
		}

		/// <summary>
		/// Serializes instance.
		/// </summary>
		/// <param name="instance">Instance to serialize</param>
		/// <param name="versionAware">Indicates whether serialized format must be version aware</param>
		/// <returns>Serialized instance</returns>
		/// <exception cref="ArgumentNullException">Thrown if instance is null</exception>
		/// <exception cref="FormatException">Thrown if instance cannot be serialized</exception>
		public String Serialize(object instance, bool versionAware)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			Type type = instance.GetType();
			IMetaClass metaClass = this.Application[type];
			if (metaClass == null) 
				throw new ArgumentException("Provided instance is not of Eva managed type. The object can not be serialized using this service.", "instance");

			StringBuilder builder = new StringBuilder(64);
			if (versionAware)
				builder.Append(type.AssemblyQualifiedName);
			else
			{
				// Without version awareness the format is "Full.Type.Name, AssemblyName", which
				// Type.GetType can still resolve for assemblies it can locate by name alone.
				builder.Append(type.FullName + ", ");
				builder.Append(type.Assembly.GetName().Name);
			}

			// The format is "Type|Field=Value|Field=Value", for example "Ns.Order, Shop|Id=42",
			// and a null value is written as "Id=" with nothing after it.
			foreach (IMetaField field in metaClass.ObjectIdFields)
			{
				builder.Append("|");
				builder.Append(field.Name);
				builder.Append("=");
				object val = field.GetValue(instance);
				// Values are written with ToString under the current culture, and a value
				// containing '|' or '=' cannot be read back.
				if (val != null)
					builder.Append(val.ToString());
			}

			return builder.ToString();
		}

		/// <summary>
		/// Deserializes instance. 
		/// </summary>
		/// <param name="descriptor">Instance to deserialize</param>
		/// <returns>Deserialized instance</returns>
		/// <exception cref="ArgumentNullException">Thrown if descriptor is null</exception>
		/// <exception cref="FormatException">Thrown if instance cannot be deserialized</exception>
		public object Deserialize(string descriptor)
		{
			return Deserialize(descriptor, QuerySearchType.DefaultQuery);
		}

		/// <summary>
		/// Deserializes instance. 
		/// </summary>
		/// <param name="descriptor">Instance to deserialize</param>
		/// <param name="queryType">Query search type.</param>
		/// <returns>Deserialized instance</returns>
		/// <exception cref="ArgumentNullException">Thrown if descriptor is null</exception>
		/// <exception cref="FormatException">Thrown if instance cannot be deserialized</exception>
		public object Deserialize(string descriptor, QuerySearchType queryType)
		{
			if (descriptor == null || descriptor.Length == 0)
				throw new ArgumentNullException("descriptor");
			
			string[] parts = descriptor.Split('|');
			if (parts.Length < 2)
				throw new ArgumentException("Invalid descriptor format '" + descriptor + "'.", "descriptor");

			// The true flag makes an unresolvable type name throw and not return null.
			Type type = Type.GetType(parts[0], true);
			IMetaClass metaClass = this.Application[type];
			if (metaClass == null)
			{
				string message = "Type of serialization descriptor '" + type.Name + "' can not be handled by this marshaller.";
				throw new ArgumentException(message, "desciptor");
			}

			Query query = metaClass.CreateQuery();
            query.QuerySearchType = queryType;
			for (int index = 1; index < parts.Length; index++)
			{
				// Only the first two split pieces are used, so for "Name=a=b" the value becomes
				// "a".
				string[] assignment = parts[index].Split('=');
				if (assignment.Length < 2)
					throw new ArgumentException("Invalid descriptor format '" + descriptor + "'.", "descriptor");

				string fieldName = assignment[0];
				object fieldValue = assignment[1];
				try
				{
					// Parsing uses the current culture, so the descriptor must be read under the
					// same culture it was written in.
					Converter c = new Converter(CultureInfo.CurrentCulture);
					IMetaField metaField = metaClass.MetaFields[fieldName];
					fieldValue = c.Convert(metaField.Type, fieldValue);
				}
				catch (FormatException) { /* this is not a line breaker */ }

				// The criteria are combined with AND, so every identity field must match.
				query.Criterion &= (query.Field(fieldName) == fieldValue);
			}
			IReadSet result = query.Execute(true);
			// A descriptor that matches more than one object is rejected, and no match returns
			// null.
			if (result.Count > 1)
				throw new ArgumentException("Provided desciptor is of type '" + metaClass.Type.Name + "' is not unique.", "desciptor");
			return (result.Count == 1) ? result[0] : null;
		}

		/// <summary>
		/// Application.
		/// </summary>
		public Application Application
		{
			get { return _application; }
		}

		#endregion
	}
}
