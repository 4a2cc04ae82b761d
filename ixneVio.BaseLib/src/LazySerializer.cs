/*
 * Writes object graphs to files or streams with a SOAP or binary formatter (SOAP unless
 * DefaultFormatterType is changed) and reads them back tolerantly. Every formatter gets a
 * LazySurrogateSelector, so types carrying LazySerializeAttribute or implementing ILazySerialize
 * go member by member through LazySurrogate. On write, LazySurrogate drops members marked
 * LazyDontWriteAttribute; on read, it fills members missing from the stream from alternative names
 * or from a freshly constructed instance. Reading also installs LazySerializationBinder, which
 * resolves stored type names through PluginManager and the loaded assemblies and caches each hit.
 * The filename overloads only open or create the file, delegate to the stream overloads and close
 * the file afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;

namespace ixneVio.BaseLib
{
	public class LazySerializer
	{
		// Filename
		public static void Serialize(string Filename, Object o)
		{
			Serialize(Filename, o, DefaultFormatterType);
		}

		public static void Serialize(string Filename, Object o, FormatterType tp)
		{
			// FileMode.Create truncates an existing file, and the finally block closes it even
			// when serialization throws, so a failed call leaves a partly written file behind.
			FileStream f = new FileStream(Filename, FileMode.Create);
			try
			{
				Serialize(f, o, tp);
			}
			finally
			{
				f.Close();
			}
		}

		// Stream
		public static void Serialize(Stream s, Object o)
		{
			Serialize(s, o, DefaultFormatterType);
		}

		public static void Serialize(Stream s, Object o, FormatterType tp)
		{
			IFormatter formatter = GetFormatterByType(tp);
			// A fresh selector per call means no surrogate state carries over between calls.
			formatter.SurrogateSelector = new LazySurrogateSelector();
			formatter.Serialize(s, o);
		}

		private static IFormatter GetFormatterByType(FormatterType tp)
		{
			IFormatter formatter = null;
			switch (tp)
			{
				case FormatterType.Binary:
					// The Simple assembly style lets stored type names bind again on read even
					// when assembly version numbers no longer match; the SOAP branch sets the same
					// style.
					formatter = new BinaryFormatter();
					((BinaryFormatter) formatter).AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
					break;
				case FormatterType.Soap:
					formatter = new SoapFormatter();
					((SoapFormatter) formatter).AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
					break;
			}
			return formatter;
		}
		
		// Deserialization
		public static object Deserialize(Stream s)
		{
			return Deserialize(s, DefaultFormatterType);
		}

		public static object Deserialize(Stream s, FormatterType tp)
		{
			IFormatter formatter = GetFormatterByType(tp);
			object ret = null;
			formatter.SurrogateSelector = new LazySurrogateSelector();
			// The binder is installed only for reading, and a new one per call, so its lookup
			// cache lasts for this single Deserialize call.
			formatter.Binder = new LazySerializationBinder();

			long pos = s.Position;
			try
			{
				ret = formatter.Deserialize(s);
			}
			catch (Exception e)
			{
				// The message is logged and then rethrown with a bare throw, so callers still get
				// the original exception and stack trace.
				LogMan.LogError(e.Message);
				throw;
			}
			return ret;
		}

		public static object Deserialize(String Filename)
		{
			return Deserialize(Filename, DefaultFormatterType);
		}

		public static object Deserialize(String Filename, FormatterType tp)
		{
			object ret = null;
			// FileMode.Open throws when the file does not exist, before any deserialization
			// starts.
			FileStream f = new FileStream(Filename, FileMode.Open);
			try
			{
				ret = Deserialize(f, tp);
			}
			finally
			{
				f.Close();
			}
			return ret;
		}

		/// <summary>
		/// When true, each LazySurrogate created afterwards gets its own log context and traces
		/// every member it writes or reads.
		/// </summary>
		public static bool Trace = false;
		public static FormatterType DefaultFormatterType = FormatterType.Soap;
	}

	public class LazySerializationBinder: SerializationBinder 
	{
		/// <summary>
		/// Holds only successful lookups, keyed by "assembly-&gt;type", so an unresolved name is
		/// searched and logged again each time it appears in the stream.
		/// </summary>
		private Hashtable _lastLookUps = new Hashtable();
		public override Type BindToType(string assemblyName, string typeName)
		{
			string key = assemblyName + "->" + typeName;
			if ((Type) _lastLookUps[key] != null)
				return (Type) _lastLookUps[key];

			Type t;
			try
			{
				// Resolution order is PluginManager's lookup by assembly and type, then
				// Type.GetType with throwOnError false and ignoreCase true, then PluginManager's
				// lookup by type name alone.
				t = PluginManager.GetFullyQualifiedType(assemblyName, typeName);

				if (t == null)
				{
					// Fallback: Go thru currently loaded assemblies ...
					t = Type.GetType(typeName, false, true);
					if (t == null)
						t = PluginManager.GetTypeByName(typeName);
				}

				if (t != null)
				{
					_lastLookUps[key] = t;
					return t;
				}
			}
			catch {}

			// Exceptions from any lookup step are swallowed and handled like a miss; returning
			// null lets the formatter fall back to loading the type itself.
			LogMan.LogError("Cannot deserialize type {0} [assembly: {1}]", typeName, assemblyName);
			return null;
		}
	}

	public class LazySurrogateSelector : ISurrogateSelector
	{
		protected ISurrogateSelector NextSelector;

		public ISurrogateSelector GetNextSelector() 
		{
			return NextSelector;
		}

		public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector) 
		{
			// Inherited attributes count here; the second test matches the interface by its name
			// string. Each match returns a new LazySurrogate and names this selector, and any
			// other type gets null so the formatter serializes it normally.
			object[] atts = type.GetCustomAttributes(typeof(LazySerializeAttribute), true);
			if (atts != null && atts.Length > 0)
			{
				selector = this;
				return new LazySurrogate();
			}
			
			if(type.GetInterface("ILazySerialize") != null)
			{
				selector = this;
				return new LazySurrogate();
			}

			selector = null;
			return null;
		}

		public void ChainSelector(ISurrogateSelector selector) 
		{
			NextSelector = selector;
		}
	}

	public class LazySurrogate : ISerializationSurrogate
	{
		private LogContext _lc = null;

		public LazySurrogate()
		{
			if (LazySerializer.Trace)
				_lc = LogMan.CreateLogContext("LazySerializer", "LazySurrogate");
		}

		public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
		{  
			if (_lc != null)
				_lc.LogTrace("Surrogate.GetObjectData for {0}", obj.GetType().Name);

			// Members come from GetSerializableMembers and values from GetObjectData in the same
			// order, so mi[i] and objData[i] belong together.
			MemberInfo[] mi = FormatterServices.GetSerializableMembers(obj.GetType(), context);
			object[] objData = FormatterServices.GetObjectData(obj, mi);
			for (int i = 0; i < mi.Length; i++)
			{
				// The attribute is checked on the member itself only; such a member is simply
				// absent from the stream and is filled by the fallbacks in SetObjectData on read.
				if (!mi[i].IsDefined(typeof(LazyDontWriteAttribute), false))
				{
					info.AddValue(mi[i].Name, objData[i]);
					if (_lc != null)
						_lc.LogTrace("AddValue {0} = {1}", mi[i].Name, objData[i]);
				}
			}
		}

		public object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			if (_lc != null)
				_lc.LogTrace("Surrogate.SetObjectData for {0}", obj.GetType().Name);

			// Works on the already allocated object and builds objData index for index with mi,
			// which PopulateObjectMembers requires at the end.
			MemberInfo[] mi = FormatterServices.GetSerializableMembers(obj.GetType(), context);
			object[] objData = new object[mi.Length];

			object[] savedData = null;
			bool unCreatableInstanceFlag = false;

			for (int i = 0; i < mi.Length; i++)
			{
				try
				{
					// GetValue throws when the name is absent from the stream, which routes this
					// member into the fallback chain below.
					objData[i] = info.GetValue(mi[i].Name, ((FieldInfo) mi[i]).FieldType);
					if (_lc != null)
						_lc.LogTrace("GetValue {0} = {1}", mi[i].Name, objData[i]);
				}
				catch (Exception e)
				{
					if (_lc != null)
						_lc.LogTrace("Caught Exception io LazySurrogate.SetObjectData: " + e);

					// Fallback order is alternative names first, then the value from a default
					// instance, then null; an alternative that reads as null counts as not found.
					object altValue = TryLazyAlternatives(info, mi[i]);
					if (altValue != null)
					{
						objData[i] = altValue;
						continue;
					}

					// Default Works only when object is not a ValueType, otherwise
					// GetObjectData() does not work ...
					if (savedData != null)
					{
						objData[i] = savedData[i];
					}
					else
					{
						if (unCreatableInstanceFlag)
						{
							objData[i] = null;
						}
						else
						{
							try
							{
								// Needs a parameterless constructor; the instance is built at most
								// once per object, and its field values are reused by index for
								// every later missing member.
								object inst = Activator.CreateInstance(obj.GetType());
								savedData = FormatterServices.GetObjectData(inst, mi);
								objData[i] = savedData[i];
								if (_lc != null)
									_lc.LogTrace(" Got value from newly created object instance {0} = {1}", mi[i].Name, objData[i]);
							}
							catch (Exception ex)
							{
								if (_lc != null)
									_lc.LogTrace(" ... and Instance of " + obj.GetType().Name + " is not creatable: " + ex);

								// After one failed creation, every further missing member is set
								// to null without trying to create the instance again.
								unCreatableInstanceFlag = true;
								objData[i] = null;
							}
						}
					}
				}
			}

			// All members are written in one call, including those filled by fallbacks.
			FormatterServices.PopulateObjectMembers(obj, mi, objData);

			// OnDeserialized runs only after every member is populated, so the hook sees the final
			// values.
			ILazySerialize ls = obj as ILazySerialize;
			if (ls != null)
				ls.OnDeserialized();

			return obj;
		}

		/// <summary>
		/// Returns the value stored under the first LazyReadAlternativeAttribute name that reads
		/// successfully, or null. Example: a field now named Total with an alternative name of Sum
		/// takes the stored Sum value when the stream has no Total entry.
		/// </summary>
		private object TryLazyAlternatives(SerializationInfo info, MemberInfo mi)
		{
			LazyReadAlternativeAttribute[] atts = (LazyReadAlternativeAttribute[]) 
				mi.GetCustomAttributes(typeof(LazyReadAlternativeAttribute), true);

			if (atts == null)
				return null;

			foreach (LazyReadAlternativeAttribute a in atts) 
			{
				try 
				{
					object value = info.GetValue(a.AlternativeReadName, ((FieldInfo) mi).FieldType);
					if (_lc != null)
						_lc.LogTrace("AlternativeGetValue {0} = {1}", a.AlternativeReadName, value);

					return value;
				}
				catch (Exception e)
				{
					if (_lc != null)
						_lc.LogTrace("Caught Exception io LazySurrogate.SetObjectData.TryLazyAlternative: " + e);

					// A failed read moves on to the next alternative name, so the attribute order
					// decides which stored name wins.
					continue;
				}
			}

			return null;
		}
	}
}
