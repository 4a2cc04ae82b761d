using System;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// Classes marked with it are written and read through the LazySurrogate; derived classes
	/// inherit the mark.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class LazySerializeAttribute : Attribute
	{
	}

	/// <summary>
	/// A name the field was stored under before; LazySurrogate tries it when the field's own
	/// name is missing from the stream.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class LazyReadAlternativeAttribute : Attribute
	{
		private string _alternativeReadName;

		public LazyReadAlternativeAttribute(string alternativeReadName)
		{
			_alternativeReadName = alternativeReadName;
		}

		public string AlternativeReadName
		{
			get { return _alternativeReadName; }
		}
	}

	/// <summary>
	/// Fields that LazySurrogate leaves out when writing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class LazyDontWriteAttribute : Attribute
	{
	}

	/// <summary>
	/// Members that the XmlSerializer (ClassModel) leaves out.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class UnSavedAttribute : Attribute
	{
	}

	/// <summary>
	/// The method of the owning object that ClassDeSequencer calls, once per item, to fill this
	/// list member, instead of adding to the list directly.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class ListAddMethodAttribute : Attribute
	{
		private string _methodName;

		public ListAddMethodAttribute(string methodName)
		{
			_methodName = methodName;
		}

		public string MethodName
		{
			get { return _methodName; }
		}
	}
}
