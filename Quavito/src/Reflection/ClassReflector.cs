using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	public class ClassReflector: Reflector
	{
		private readonly Type _class;
		/// <summary>
		/// Non-null exactly when SearchInBaseClasses is true. It also makes up the property's
		/// backing state.
		/// </summary>
		private ClassReflector _baseReflector							= null;
		/// <summary>
		/// FlattenHierarchy only adds public and protected static members of base types. Private
		/// base members are reached only through the base-reflector chain.
		/// </summary>
		private BindingFlags _bindingFlags								= ( BindingFlags.Instance |
																					BindingFlags.Static |
																					BindingFlags.Public |
																					BindingFlags.NonPublic |
																					BindingFlags.FlattenHierarchy );

		#region Constructors
		/// <summary>
		/// Creates an new instance of the ClassReflector.
		/// </summary>
		/// <param name="type">The type to reflect on.</param>
		public ClassReflector( Type type )
		{
			if( type == null )
			{
				throw new ArgumentNullException( "type" );
			}

			this._class = type;
		}
		/// <summary>
		/// The setter builds the whole chain of base reflectors at once, one level per ancestor
		/// down to the root type.
		/// </summary>
		public ClassReflector( Type type, bool searchInBaseClasses ): this( type )
		{
			this.SearchInBaseClasses = searchInBaseClasses;
		}
		#endregion

		#region Methods with return value of genric attribute type
		/// <summary>
		/// Gets the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes( Type attributeType )
		{
			ArrayList array = new ArrayList();

			foreach( object o in this._class.GetCustomAttributes( attributeType, false ) )
			{
				array.Add( o );
			}

			return (Attribute[])array.ToArray( attributeType );
		}
		/// <summary>
		/// Gets all the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes(  )
		{
			return this.ConvertArray( _class.GetCustomAttributes( false  ) );
		}
		#endregion

		#region GetMethod

		/// <summary>
		/// Gets the <see cref="MethodReflector"/> of a method with no return value and no
		/// parameters.
		/// </summary>
		/// <param name="name">The name of the method.</param>
		/// <returns>
		/// A <see cref="MethodReflector"/> instance or <see langword="null"/> if method not found.
		/// </returns>
		public MethodReflector GetMethod( string name )
		{
			// Passing typeof(void) matches only void methods, because no other return type is
			// assignable to void.
			return this.GetMethod( name, typeof( void ) );
		}
		/// <summary>
		/// Gets the <see cref="MethodReflector"/> of a method with a specified return value and no
		/// parameters.
		/// </summary>
		/// <param name="name">The name of the method.</param>
		/// <param name="returnType">The return type of the method.</param>
		/// <returns>
		/// A <see cref="MethodReflector"/> instance or <see langword="null"/> if method not found.
		/// </returns>
		public MethodReflector GetMethod( string name, Type returnType )
		{
			return this.GetMethod( name, returnType, new Type[ 0 ] );
		}
		/// <summary>
		/// Gets the <see cref="MethodReflector"/> of a method with a specified parameters and no
		/// return value.
		/// </summary>
		/// <param name="name">The name of the method.</param>
		/// <param name="parameterTypes">The parameters of the method.</param>
		/// <returns>
		/// A <see cref="MethodReflector"/> instance or <see langword="null"/> if method not found.
		/// </returns>
		public MethodReflector GetMethod( string name, Type[] parameterTypes )
		{
			return this.GetMethod( name, typeof( void ), parameterTypes );
		}
		/// <summary>
		/// Gets the <see cref="MethodReflector"/> of a method with a specified parameters and
		/// return value.
		/// </summary>
		/// <param name="name">The name of the method.</param>
		/// <param name="parameterTypes">The parameters of the method.</param>
		/// <param name="returnType">The return type of the method.</param>
		/// <returns>
		/// A <see cref="MethodReflector"/> instance or <see langword="null"/> if method not found.
		/// </returns>
		public MethodReflector GetMethod( string name, Type returnType, Type[] parameterTypes )
		{
			if( returnType == null )
			{
				throw new ArgumentNullException( "returnType" );
			}

			// Throws AmbiguousMatchException if the binding flags turn up more than one equally
			// good match. A null parameterTypes array throws ArgumentNullException.
			MethodInfo method	= this._class.GetMethod( name, this.BindingFlags, null, parameterTypes, new ParameterModifier[] {} );
			MethodReflector reflector = null;

			// The return check accepts covariant matches. For example, a method returning string
			// is found when returnType is object.
			if( ( method != null ) && ( returnType.IsAssignableFrom( method.ReturnType ) ) )
			{
				reflector = new MethodReflector( method );
			}
			else if( this.SearchInBaseClasses )
			{
				// A name match whose return type is wrong still falls through to the base class,
				// so a base method can be returned in place of a hiding one.
				reflector = this._baseReflector.GetMethod( name, returnType, parameterTypes );
			}

			return reflector;
			
		}
		/// <summary>
		/// Gets an array of <see cref="MethodReflector"/> instances that match the specified
		/// name and describe a method with a specified number of parameters.
		/// </summary>
		/// <param name="name">The name of the methods.</param>
		/// <param name="parameters">The number of parameters.</param>
		/// <returns>
		/// An array of <see cref="MethodReflector"/> instances or <see langword="null"/> if methods not found.
		/// </returns>
		public MethodReflector[] GetMethods( string name, int parameters )
		{
			// An empty name is reported as ArgumentNullException, not ArgumentException.
			if( ( name == null ) || ( name.Length == 0 ) )
			{
				throw new ArgumentNullException( "name", "Parameter name should not be null" );
			}

			ArrayList matchList				= new ArrayList();
					
			foreach( MethodInfo info in this._class.GetMethods( this.LevelFlags ) )
			{
				if( ( info.Name == name ) && ( info.GetParameters().Length == parameters ) )
				{
					matchList.Add( new MethodReflector( info ) );
				}
			}

			if( this.SearchInBaseClasses )
			{
				// An overridden method can appear once for the type and again from a base
				// reflector. Inherited methods are left to the base reflector.
				matchList.AddRange( this._baseReflector.GetMethods( name, parameters ) );
			}

			return (MethodReflector[])matchList.ToArray( typeof( MethodReflector ) );
		}
		/// <summary>
		/// Gets <see cref="MethodReflector"/> of a method that matches the specified
		/// name and describes a method with a specified number of parameters.
		/// </summary>
		/// <param name="name">The name of the method.</param>
		/// <param name="parameters">The number of parameters.</param>
		/// <returns>
		/// A <see cref="MethodReflector"/> instance or <see langword="null"/> if method not found.
		/// </returns>
		public MethodReflector GetMethod( string name, int parameters )
		{
			MethodReflector reflector			= null;
			MethodReflector[] reflectors		= GetMethods( name, parameters );

			// GetMethods never returns null, so this check never fails. Absence shows as an empty
			// array and a null result.
			if( reflectors != null )
			{
				// A method overridden on this level is also found on its base level, so it throws
				// here too.
				if( reflectors.Length > 1 )
			{
				throw new ArgumentException( "More than one method found.", "name" );
			}
				else if( reflectors.Length == 1 )
				reflector = reflectors[0];
			}

			return reflector;
		}
		#endregion 

		#region GetConstructor
		/// <summary>
		/// Gets the <see cref="ConstructorReflector"/> of a constructor with not parameters.
		/// </summary>
		/// <returns>
		/// A <see cref="ConstructorReflector"/> instance or <see langword="null"/> if constructor not found.
		/// </returns>
		public ConstructorReflector GetConstructor()
		{
			return this.GetConstructor( new Type[ 0 ] );
		}
		/// <summary>
		/// Gets the <see cref="ConstructorReflector"/> of a constructor with specified parameters.
		/// </summary>
		/// <returns>
		/// A <see cref="ConstructorReflector"/> instance or <see langword="null"/> if constructor not found.
		/// </returns>
		public ConstructorReflector GetConstructor( Type[] parameterTypes )
		{
			// Type.GetConstructor without flags sees only public instance constructors, so
			// BindingFlags and SearchInBaseClasses are ignored.
			ConstructorInfo constructor			= this._class.GetConstructor( parameterTypes );

			if( constructor != null )
			{
				return new ConstructorReflector( constructor );
			}

			return null;
		}
		#endregion

		#region GetProperty
		/// <summary>
		/// Returns a PropertyReflector instance with the specified name or null
		/// if method is not found.
		/// </summary>
		/// <param name="name">The name of the method</param>
		/// <returns>A PropertyReflector instance or null.</returns>
		public PropertyReflector GetProperty( string name )
		{
			// A null returnType means any property type is accepted.
			return this.GetProperty( name, null, new Type[ 0 ] );
		}
		public PropertyReflector GetProperty( string name, Type returnType )
		{
			return this.GetProperty( name, returnType, new Type[ 0 ] );
		}
		public PropertyReflector GetProperty( string name, Type[] parameterTypes )
		{
			return this.GetProperty( name, null, parameterTypes );
		}
		/// <summary>
		/// Returns a PropertyReflector instance with the specified name or null
		/// if method is not found.
		/// </summary>
		/// <param name="name">The name of the method</param>
		/// <returns>A PropertyReflector instance or null.</returns>
		public PropertyReflector GetProperty( string name, Type returnType, Type[] parameterTypes )
		{
			// parameterTypes selects among indexer overloads. More than one equally good match
			// throws AmbiguousMatchException.
			PropertyInfo property					= this._class.GetProperty( name, this.BindingFlags, null, null, ( parameterTypes == null ) ? new Type[ 0 ] : parameterTypes, null );
			PropertyReflector reflector				= null;

			if( property != null )
			{
				// The type must be exactly equal, unlike GetMethod, which also accepts assignable
				// types. A name found with the wrong type returns null without looking at base
				// classes.
				if( ( returnType == null ) || ( property.PropertyType == returnType ) )
				{
					reflector = new PropertyReflector( property );
				}
			}
			else if( this.SearchInBaseClasses )
			{
				reflector = this._baseReflector.GetProperty( name, returnType, parameterTypes );
			}

			return reflector;
		}
		#endregion

		/// <summary>
		/// Returns an EventReflector instance with the specified type.
		/// </summary>
		/// <param name="name">The name of the event.</param>
		/// <returns>An EventReflector instance.</returns>
		public EventReflector GetEvent( string name )
		{
			// Only public events are searched. A missing event still produces a reflector that
			// wraps null.
			EventInfo eventInfo = this._class.GetEvent( name );
			
			return new EventReflector( eventInfo );
		}
		public FieldReflector GetField( string name )
		{
			// Returns null when the field is missing and base search is off.
			FieldInfo field				= this._class.GetField( name, this.BindingFlags );
			FieldReflector reflector	= null;

			if( field != null  )
			{
				reflector = new FieldReflector( field );	
			}
			else if( this.SearchInBaseClasses )
			{
				reflector = this._baseReflector.GetField( name );
			}

			return reflector;
		}

		#region GetAttributeMethods
		public MethodReflector[] GetMethodsByAttribute( Type attributeType )
		{
			ArrayList refs			= new ArrayList();
			MethodReflector reflector;

			foreach( MethodInfo info in this._class.GetMethods( this.LevelFlags ) )
			{
				reflector = new MethodReflector( info );

				if( reflector.GetAttribute( attributeType ) != null )
				{
					refs.Add( reflector );
				}
			}

			if( this.SearchInBaseClasses )
			{
				refs.AddRange( this._baseReflector.GetMethodsByAttribute( attributeType ) );
			}

			return (MethodReflector[])refs.ToArray( typeof( MethodReflector ) );
		}
		public MethodReflector[] GetMethodsByAllAttributes( Type[] attributeTypes )
		{
			ArrayList referenceList	= new ArrayList();
			ArrayList matchList		= new ArrayList();
			MethodReflector reflector;

			foreach( MethodInfo info in this._class.GetMethods( this.LevelFlags ) )
			{
				reflector = new MethodReflector( info );

				// An empty attributeTypes array matches every method.
				foreach( Type t in attributeTypes )
				{
					if( reflector.GetAttribute( t ) != null )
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

				// The match list must be cleared between methods, or one miss would exclude every
				// later one.
				matchList.Clear();
			}

			if( this.SearchInBaseClasses )
			{
				referenceList.AddRange( this._baseReflector.GetMethodsByAllAttributes( attributeTypes ) );
			}

			return (MethodReflector[])referenceList.ToArray( typeof( MethodReflector ) );
		}
		public MethodReflector[] GetMethodsByOneAttribute( Type[] attributeTypes )
		{
			ArrayList list			= new ArrayList();
			MethodReflector reflector;

			foreach( MethodInfo info in this._class.GetMethods( this.LevelFlags ) )
			{
				reflector = new MethodReflector( info );

				foreach( Type t in attributeTypes )
				{
					// The Contains check compares reflector references, so it only removes repeats
					// within this loop.
					if( ( reflector.GetAttribute( t ) != null ) && ( !list.Contains( reflector ) ) )
					{
						list.Add( reflector );
					}
				}
			}

			if( this.SearchInBaseClasses )
			{
				list.AddRange( this._baseReflector.GetMethodsByOneAttribute( attributeTypes ) );
			}

			return (MethodReflector[])list.ToArray( typeof( MethodReflector) );
		}
		public ConstructorReflector[] GetConstructorsByAttribute( Type attributeType )
		{
			ArrayList referenceList				= new ArrayList();
			ConstructorReflector reflector;

			// Constructors are not inherited, so base classes are never searched here, whatever
			// SearchInBaseClasses says.
			foreach( ConstructorInfo info in this._class.GetConstructors( this.BindingFlags ) )
			{
				reflector = new ConstructorReflector( info );

				if( reflector.GetAttribute( attributeType ) != null )
				{
					referenceList.Add( reflector );
				}
			}

			return (ConstructorReflector[])referenceList.ToArray( typeof( ConstructorReflector ) );
		}
		public ConstructorReflector[] GetConstructorsByAllAttributes( Type[] attributeTypes )
		{
			ArrayList referenceList	= new ArrayList();
			ArrayList matchList		= new ArrayList();
			ConstructorReflector reflector;

			foreach( ConstructorInfo info in this._class.GetConstructors( this.BindingFlags ) )
			{
				reflector = new ConstructorReflector( info );

				foreach( Type t in attributeTypes )
				{
					if( reflector.GetAttribute( t ) != null )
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

				matchList.Clear();
			}

			return (ConstructorReflector[])referenceList.ToArray( typeof( ConstructorReflector ) );
		}
		public ConstructorReflector[] GetConstructorsByOneAttribute( Type[] attributeTypes )
		{
			ArrayList list			= new ArrayList();
			ConstructorReflector reflector;

			foreach( ConstructorInfo info in this._class.GetConstructors( this.BindingFlags ) )
			{
				reflector = new ConstructorReflector( info );

				foreach( Type t in attributeTypes )
				{
					if( ( reflector.GetAttribute( t ) != null ) && ( !list.Contains( reflector ) ) )
					{
						list.Add( reflector );
					}
				}
			}

			return (ConstructorReflector[])list.ToArray( typeof( ConstructorReflector) );
		}
		public PropertyReflector[] GetPropertiesByAttribute( Type attributeType )
		{
			ArrayList refs			= new ArrayList();
			PropertyReflector reflector;

			foreach( PropertyInfo info in this._class.GetProperties( this.LevelFlags ) )
			{
				reflector = new PropertyReflector( info );

				if( reflector.GetAttribute( attributeType ) != null )
				{
					refs.Add( reflector );
				}
			}

			if( this.SearchInBaseClasses )
			{
				refs.AddRange( this._baseReflector.GetPropertiesByAttribute( attributeType ) );
			}

			return  (PropertyReflector[])refs.ToArray( typeof( PropertyReflector ) );
		}
		public PropertyReflector[] GetPropertiesByAllAttributes( Type[] attributeTypes )
		{
			ArrayList referenceList	= new ArrayList();
			ArrayList matchList		= new ArrayList();
			PropertyReflector reflector;

			foreach( PropertyInfo info in this._class.GetProperties( this.LevelFlags ) )
			{
				reflector = new PropertyReflector( info );

				foreach( Type t in attributeTypes )
				{
					if( reflector.GetAttribute( t ) != null )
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

				matchList.Clear();
			}

			if( this.SearchInBaseClasses )
			{
				referenceList.AddRange( this._baseReflector.GetPropertiesByAllAttributes( attributeTypes ) );
			}

			return (PropertyReflector[])referenceList.ToArray( typeof( PropertyReflector ) );
		}
		public PropertyReflector[] GetPropertiesByOneAttribute( Type[] attributeTypes )
		{
			ArrayList list			= new ArrayList();
			PropertyReflector reflector;

			foreach( PropertyInfo info in this._class.GetProperties( this.LevelFlags ) )
			{
				reflector = new PropertyReflector( info );

				foreach( Type t in attributeTypes )
				{
					if( ( reflector.GetAttribute( t ) != null ) && ( !list.Contains( reflector ) ) )
					{
						list.Add( reflector );
					}
				}
			}

			if( this.SearchInBaseClasses )
			{
				list.AddRange( this._baseReflector.GetPropertiesByOneAttribute( attributeTypes ) );
			}

			return (PropertyReflector[])list.ToArray( typeof( PropertyReflector) );
		}
		public EventReflector[] GetEventsByAttribute( Type attributeType )
		{
			ArrayList refs			= new ArrayList();
			EventReflector reflector;

			foreach( EventInfo eventInfo in this._class.GetEvents( this.LevelFlags ) )
			{
				reflector = new EventReflector( eventInfo );

				if( reflector.GetAttribute( attributeType ) != null )
				{
					refs.Add( reflector );
				}
			}

			if( this.SearchInBaseClasses )
			{
				refs.AddRange( this._baseReflector.GetEventsByAttribute( attributeType ) );
			}

			return (EventReflector[])refs.ToArray( typeof( EventReflector ) );
		}

		public EventReflector[] GetEventsByAllAttributes( Type[] attributeTypes )
		{
			ArrayList referenceList	= new ArrayList();
			ArrayList matchList		= new ArrayList();
			EventReflector reflector;

			foreach( EventInfo eventInfo in this._class.GetEvents( this.LevelFlags ) )
			{
				reflector = new EventReflector( eventInfo );

				foreach( Type t in attributeTypes )
				{
					if( reflector.GetAttribute( t ) != null )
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

				matchList.Clear();
			}

			if( this.SearchInBaseClasses )
			{
				referenceList.AddRange( this._baseReflector.GetEventsByAllAttributes( attributeTypes ) );
			}

			return (EventReflector[])referenceList.ToArray( typeof( EventReflector ) );
		}
		
		public EventReflector[] GetEventsByOneAttribute( Type[] attributeTypes )
		{
			ArrayList list			= new ArrayList();
			EventReflector reflector;
			
			foreach( EventInfo eventInfo in this._class.GetEvents( this.LevelFlags ) )
			{
				reflector = new EventReflector( eventInfo );

				foreach( Type t in attributeTypes )
				{
					if( ( reflector.GetAttribute( t ) != null ) && ( !list.Contains( reflector ) ) )
					{
						list.Add( reflector );
					}
				}
			}

			if( this.SearchInBaseClasses )
			{
				list.AddRange( this._baseReflector.GetEventsByOneAttribute( attributeTypes ) );
			}

			return (EventReflector[])list.ToArray( typeof( EventReflector) );
		}
		public FieldReflector[] GetFieldsByAttribute( Type attributeType )
		{
			ArrayList refs			= new ArrayList();
			FieldReflector reflector;

			foreach( FieldInfo info in this._class.GetFields( this.LevelFlags ) )
			{
				reflector = new FieldReflector( info );

				if( reflector.GetAttribute( attributeType ) != null )
				{
					refs.Add( reflector );
				}
			}

			if( this.SearchInBaseClasses )
			{
				refs.AddRange( this._baseReflector.GetFieldsByAttribute( attributeType ) );
			}

			return (FieldReflector[])refs.ToArray( typeof( FieldReflector ) );
		}
		public FieldReflector[] GetFieldsByAllAttributes( Type[] attributeTypes )
		{
			ArrayList referenceList	= new ArrayList();
			ArrayList matchList		= new ArrayList();
			FieldReflector reflector;

			foreach( FieldInfo info in this._class.GetFields( this.LevelFlags ) )
			{
				reflector = new FieldReflector( info );

				foreach( Type t in attributeTypes )
				{
					if( reflector.GetAttribute( t ) != null )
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

				matchList.Clear();
			}

			if( this.SearchInBaseClasses )
			{
				referenceList.AddRange( this._baseReflector.GetFieldsByAllAttributes( attributeTypes ) );
			}

			return (FieldReflector[])referenceList.ToArray( typeof( FieldReflector ) );
		}
		public FieldReflector[] GetFieldsByOneAttribute( Type[] attributeTypes )
		{
			ArrayList list			= new ArrayList();
			FieldReflector reflector;

			foreach( FieldInfo info in this._class.GetFields( this.LevelFlags ) )
			{
				reflector = new FieldReflector( info );

				foreach( Type t in attributeTypes )
				{
					if( ( reflector.GetAttribute( t ) != null ) && ( !list.Contains( reflector ) ) )
					{
						list.Add( reflector );
					}
				}
			}

			if( this.SearchInBaseClasses )
			{
				list.AddRange( this._baseReflector.GetFieldsByOneAttribute( attributeTypes ) );
			}

			return (FieldReflector[])list.ToArray( typeof( FieldReflector) );
		}
		#endregion

		public string GetName()
		{
			return this._class.Name;
		}
		#region Properties
		/// <summary>
		/// Gets or sets the <see cref="BindingFlags"/> that control the reflection behaviour when 
		/// searching for methods, constructors, contained elements etc.
		/// </summary>
		public BindingFlags BindingFlags
		{
			// The flags apply only to this reflector. Base reflectors in the chain keep the
			// default flags.
			set
			{
				this._bindingFlags = value;
			}
			get
			{
				return this._bindingFlags;
			}
		}
		/// <summary>
		/// Gets or sets a value that determines whether methods, constructors,
		/// contained elements etc that are not found in the specified type
		/// should also be searched in the corresponding base class.
		/// </summary>
		public bool SearchInBaseClasses
		{
			set
			{
				// Setting true when a chain already exists keeps the old chain. Setting true on a
				// type with no base leaves the property false.
				if( value == true && this._baseReflector == null )
				{
					// The base reflector is created with base search on, so the chain reaches all
					// the way up. Object has a null BaseType, which ends the chain.
					Type baseType = this._class.BaseType;

					if( baseType != null )
					{
						this._baseReflector	= new ClassReflector( baseType, true );
					}
				}
				else if( value == false )
				{
					this._baseReflector = null;
				}
			}
			get
			{
				return ( this._baseReflector != null );
			}
		}
		/// <summary>
		/// With base search on, only members declared on this level; inherited ones come from the
		/// base reflectors, so each is listed once.
		/// </summary>
		private BindingFlags LevelFlags
		{
			get
			{
				return this.SearchInBaseClasses ? ( this.BindingFlags | BindingFlags.DeclaredOnly ) : this.BindingFlags;
			}
		}
		public Type Class
		{
			get
			{
				return _class;
			}
		}
		#endregion
	}
}
