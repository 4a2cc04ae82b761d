using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	/// <summary>
	/// Provides information about the assembly.
	/// </summary>
	public class AssemblyReflector: Reflector
	{
		private readonly Assembly _assembly;

		/// <summary>
		/// Creates a new instance of the AssemblyReflector class.
		/// </summary>
		/// <param name="assemblyInst">An assembly instance.</param>
		public AssemblyReflector( Assembly assemblyInst )
		{
			this._assembly = assemblyInst;
		}
		/// <summary>
		/// Gets classes of a certain type.
		/// </summary>
		/// <param name="searchType">The <see cref="System.Type"/> to search for.</param>
		/// <returns>An array of <see cref="System.Type"/> objects.</returns>
		public Type[] GetClassesOfType( Type searchType )
		{
			ArrayList list = new ArrayList();
	
			// Interfaces are matched through FindInterfaces, because IsSubclassOf never reports
			// true for an interface a type implements.
			if( searchType.IsInterface )
			{
				TypeFilter interfaceTypeFilter = new TypeFilter( InterfaceFilter );

				foreach( Type type in this._assembly.GetTypes() )
				{
					// FindInterfaces also returns interfaces inherited from base types, so a class
					// counts if any ancestor implements the interface. The interface type itself
					// is not returned.
					if( type.FindInterfaces( interfaceTypeFilter, searchType ).Length > 0 )
					{
						list.Add( type );
					}
				}
			}
			else
			{
				foreach( Type type in this._assembly.GetTypes() )
				{
					// The search type itself is included. Types from other assemblies are never
					// listed, since only this assembly's GetTypes is walked.
					if( type == searchType || type.IsSubclassOf( searchType ) )
					{
						list.Add( type );
					}
				}
			}
			
			return (Type[])list.ToArray( typeof( Type ) );
		}
		/// <summary>
		/// Gets the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes( Type attributeType )
		{
			ArrayList array = new ArrayList();

			// The false argument skips attributes inherited from base declarations.
			foreach( object o in this._assembly.GetCustomAttributes( attributeType, false ) )
			{
				array.Add( o );
			}

			// The array's element type is attributeType, so callers can cast the result to the
			// concrete attribute array type.
			return (Attribute[])array.ToArray( attributeType );
		}
		/// <summary>
		/// Gets all the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes(  )
		{
			return this.ConvertArray( _assembly.GetCustomAttributes( false  ) );
		}
		/// <summary>
		/// Returns an array of <see cref="ClassReflector"/> classes that have the specified <see cref="Attribute"/>.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="ClassReflector"/>.</returns>
		public ClassReflector[] GetClassesByAttribute( Type attributeType )
		{
			ArrayList list			= new ArrayList();
			ClassReflector reflector;

			foreach( Type type in this._assembly.GetTypes() )
			{
				// A new reflector is built for each type, so base-class search is off and only
				// attributes declared directly on the type count.
				reflector = new ClassReflector( type );

				// Because GetAttribute needs exactly one instance, a type with a repeated
				// attribute is not listed.
				if( reflector.GetAttribute( attributeType ) != null )
				{
					list.Add( reflector );
				}
			}

			return (ClassReflector[])list.ToArray( typeof( ClassReflector) );
		}
		/// <summary>
		/// Returns an array of <see cref="ClassReflector"/> classes that have all the specified <see cref="Attribute"/>s.
		/// </summary>
		/// <param name="attributeTypes">An array of the attribute types to search for.</param>
		/// <returns>An array of <see cref="ClassReflector"/>.</returns>
		public ClassReflector[] GetClassesByAllAttributes( Type[] attributeTypes )
		{
		ArrayList referenceList	= new ArrayList();
		ArrayList matchList		= new ArrayList();
		ClassReflector reflector;

		foreach( Type type in this._assembly.GetTypes() )
		{
			reflector = new ClassReflector( type );

			// With an empty attributeTypes array no false entry is recorded, so every type in the
			// assembly is returned.
			foreach( Type att in attributeTypes )
			{
				if( reflector.GetAttribute( att ) != null )
				{
					matchList.Add( true );
				}
				else
				{
					matchList.Add( false );
				}
			}

			if( !matchList.Contains( false ) )
			{
				referenceList.Add( reflector );
			}

			// The match list is reused across types and must be emptied, or one miss would exclude
			// every later type.
			matchList.Clear();
		}

		return (ClassReflector[])referenceList.ToArray( typeof( ClassReflector ) );
		}
		/// <summary>
		/// Returns an array of <see cref="ClassReflector"/> classes that have one of the specified <see cref="Attribute"/>s.
		/// </summary>
		/// <param name="attributeTypes">An array of the attribute types to search for.</param>
		/// <returns>An array of <see cref="ClassReflector"/>.</returns>
		public ClassReflector[] GetClassesByOneAttribute( Type[] attributeTypes )
		{
			ArrayList list			= new ArrayList();
			ClassReflector reflector;

			foreach( Type type in this._assembly.GetTypes() )
			{
				reflector = new ClassReflector( type );

				foreach( Type att in attributeTypes )
				{
					// The Contains check stops a type from being added twice when it matches
					// several of the requested attributes.
					if( ( reflector.GetAttribute( att ) != null ) && ( !list.Contains( reflector ) ) )
					{
						list.Add( reflector );
					}
				}
			}

			return (ClassReflector[])list.ToArray( typeof( ClassReflector) );
		}
		/// <summary>
		/// Gets the full name of the Assembly.
		/// </summary>
		/// <returns>The full name of the assembly.</returns>
		public string GetFullName()
		{
			return this._assembly.FullName;
		}
		/// <summary>
		/// Gets the assembly that the reflector targets.
		/// </summary>
		public Assembly Assembly
		{
			get
			{
				return this._assembly;
			}
		}
		/// <summary>
		/// This is used to filter interface types when calling <see cref="Type.FindInterfaces"/>.
		/// </summary>
		/// <param name="compareType">The comparing type.</param>
		/// <param name="criteria">The criterea to match.</param>
		/// <returns><see langword="true"/> if interfaces match, otherwise, <see langword="false"/>.</returns>
		private static bool InterfaceFilter( Type compareType, object criteria )
		{
			Type t = (Type)criteria;

			// FindInterfaces passes each interface with the search type as criteria, so the match
			// requires the exact same Type.
			if( compareType == t )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
