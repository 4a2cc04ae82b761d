/*
 * Registry of metaclasses for one context, keyed by the full name of each class's type; Attach
 * rejects a second registration under the same full name.
 */
using System;
using System.Collections;
using Quavito.Goma.Attributes;
using Quavito.Reflection;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Description of MetaClasses.
	/// </summary>
	public class MetaClasses : IEnumerable
	{
	    private readonly Context _context;

	    private readonly Hashtable classes_ = new Hashtable();

	    internal MetaClasses( Context context )
	    {
	        this._context = context;
	    }

	    internal void Attach( MetaClass metaClass )
		{
			if( this.classes_.Contains( metaClass.Type.FullName ) )
			{
				throw new Exception( Quavito.Services.Exceptions.ExceptionType.LoadClass,  "MetaClass with name '" + metaClass.Name + "' is already registered" );
			}
			this.classes_.Add( metaClass.Type.FullName, metaClass );
		}

		public IEnumerator GetEnumerator()
		{
			return this.classes_.Values.GetEnumerator();
		}

		/// <summary>
		/// For a type not yet registered, checks for PersistentClassAttribute and throws
		/// ArgumentException when it is missing. Otherwise it builds a new MetaClass for this
		/// context, which this getter does not add to classes_ itself.
		/// </summary>
		public MetaClass this[ Type type ]
		{
			get
			{
				MetaClass metaClass = this.classes_[ type.FullName ] as MetaClass;
				if( metaClass == null )
				{
					ClassReflector reflector = new ClassReflector( type );
					object attribute = reflector.GetAttribute( typeof( PersistentClassAttribute ) );
					if( attribute == null )
					{
						throw new ArgumentException( "Type '" + type.Name + "' is not persistent.", "type" );
					}
					metaClass = new MetaClass( type, _context );
				}
				return metaClass;
			}
		}
	}
}
