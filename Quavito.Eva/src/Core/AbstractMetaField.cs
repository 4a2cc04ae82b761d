/*
 * Represents a field declared on a base meta class whose values actually live in each concrete
 * class. Every value operation takes the instance's runtime type and asks the Application for the
 * meta class registered for that type. It then looks up the meta field with this field's Name and
 * forwards the call to it. Each forwarding method rejects a null instance first, and the
 * instance-free ValueSet property is refused, so value sets are only reached through GetValueSet.
 */
using System;
using Quavito.Reflection;

namespace Quavito.Eva.Core
{
    /// <summary>
    /// Represents a meta field that is implemented by all derived classes
    /// </summary>
    public class AbstractMetaField : BaseMetaField
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public AbstractMetaField( IMetaClass metaClass, PropertyReflector reflector )
            : base( metaClass, reflector )
        {
        }

        #endregion

        #region IMetaField Members

        public override Boolean IsAbstract
        {
            get { return true; }
        }

        public override Boolean IsNull( object managedInstance )
        {
            // Checked before the lookup because GetImplementationClass calls GetType on the
            // instance, which would otherwise fail with a NullReferenceException instead of naming
            // the argument.
            if( managedInstance == null )
            {
                throw new ArgumentNullException( "managedInstance" );
            }
            return this.GetImplementationField( managedInstance ).IsNull( managedInstance );
        }

        public override Boolean IsModified( object managedInstance )
        {
            if( managedInstance == null )
            {
                throw new ArgumentNullException( "managedInstance" );
            }
            return this.GetImplementationField( managedInstance ).IsModified( managedInstance );
        }

        public override object GetValue( object managedInstance )
        {
            if( managedInstance == null )
            {
                throw new ArgumentNullException( "managedInstance" );
            }
            return this.GetImplementationField( managedInstance ).GetValue( managedInstance );
        }

        public override void SetValue( object managedInstance, object value )
        {
            if( managedInstance == null )
            {
                throw new ArgumentNullException( "managedInstance" );
            }
            this.GetImplementationField( managedInstance ).SetValue( managedInstance, value );
        }

        public override IValueSet GetValueSet( object managedInstance )
        {
            if( managedInstance == null )
            {
                throw new ArgumentNullException( "managedInstance" );
            }
            return this.GetImplementationField( managedInstance ).GetValueSet( managedInstance );
        }

        /// <summary>
        /// Both accessors throw NotSupportedException, so code holding only this meta field,
        /// without an instance, cannot obtain a value set from it.
        /// </summary>
        public override IValueSet ValueSet
        {
            // Abstract fields don't use value set fields
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Resolves by the runtime type, so an instance of a derived class reaches that class's own
        /// meta class rather than the one declaring this field.
        /// </summary>
        private IMetaClass GetImplementationClass( object managedInstance )
        {
            return this.Application[ managedInstance.GetType() ];
        }

        /// <summary>
        /// The implementation field is matched by this field's Name, so the concrete meta class
        /// must expose a field under the same name.
        /// </summary>
        private IMetaField GetImplementationField( object managedInstance )
        {
            return this.GetImplementationClass( managedInstance ).MetaFields[ this.Name ];
        }

        #endregion
    }
}
