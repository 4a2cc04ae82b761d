/*
 * Supplies a meta class's display texts and icons from resource identifiers attached as
 * ResourceAttribute entries to its reflected type. The attributes are scanned lazily. The first
 * read of any property runs AnalyseResources, which stores each attribute's Id in the slot chosen
 * by its Name. Every read then passes the stored identifier to the owner's GetResourceString or
 * GetResourceIcon. Only SingleName has a fallback and returns the owner's Name when no identifier
 * was found.
 */
using System;
using System.Drawing;
using Quavito.Reflection;
using Quavito.Eva.Attributes;

namespace Quavito.Eva.Core
{
    /// <summary>
    /// Represents a meta class resources
    /// </summary>
    [CLSCompliant(false)]
    public sealed class MetaClassResources : IMetaClassResources
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public MetaClassResources( IMetaClass owner )
        {
            // A null owner is refused here because every property and the attribute scan
            // dereference it.
            if( owner == null )
            {
                throw new ArgumentNullException( "owner" );
            }
            this._owner = owner;
        }

        #endregion

        #region Message Resources

        public string SingleName
        {
            get
            {
                if( !this._analysed ) AnalyseResources();
                // For example, with no SingleName attribute on the class, _singleName stays null
                // and the property yields the owner's Name unchanged.
                return ( this._singleName != null )
                  ? this._owner.GetResourceString( this._singleName ) : this._owner.Name;
            }
        }

        public string PluralName
        {
            get
            {
                if( !this._analysed ) AnalyseResources();
                // Unlike SingleName, a missing identifier is passed on as null, leaving the result
                // to the owner's GetResourceString.
                return this._owner.GetResourceString( this._pluralName );
            }
        }

        public string Tooltip
        {
            get
            {
                if( !this._analysed ) AnalyseResources();
                return this._owner.GetResourceString( this._tooltip );
            }
        }

        public Icon SingleIcon
        {
            get
            {
                if( !this._analysed ) AnalyseResources();
                return this._owner.GetResourceIcon( this._singleIcon );
            }
        }

        public Icon PluralIcon
        {
            get
            {
                if( !this._analysed ) AnalyseResources();
                return this._owner.GetResourceIcon( this._pluralIcon );
            }
        }

        #endregion

        #region Internal Methods

        private void AnalyseResources()
        {
            foreach( ResourceAttribute attribute in this._owner.Reflector.GetAttributes( typeof( ResourceAttribute ) ) )
            {
                // Names outside these five cases are ignored; if two attributes share a name, the
                // one enumerated last overwrites the earlier Id.
                switch( attribute.Name )
                {
                    case "SingleName":
                        this._singleName = attribute.Id;
                        break;

                    case "PluralName":
                        this._pluralName = attribute.Id;
                        break;

                    case "Tooltip":
                        this._tooltip = attribute.Id;
                        break;

                    case "SingleIcon":
                        this._singleIcon = attribute.Id;
                        break;

                    case "PluralIcon":
                        this._pluralIcon = attribute.Id;
                        break;
                }
            }
            // Set only after the loop completes, so if the scan throws, the next property read
            // scans again.
            this._analysed = true;
        }

        #endregion

        #region Private Members

        private readonly IMetaClass _owner;
        private string _singleName;
        private string _pluralName;
        private string _tooltip;
        private string _singleIcon;
        private string _pluralIcon;
        private Boolean _analysed = false;

        #endregion
    }
}
