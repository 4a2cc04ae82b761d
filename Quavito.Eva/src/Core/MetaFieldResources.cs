/*
 * Supplies a meta field's display name, tooltip, empty-reference text and icon from
 * ResourceAttribute entries on the field's reflector. It uses the same lazy scheme as the class
 * resources: the first property read scans the attributes once. Later reads turn the stored
 * identifiers into strings or icons through the owner.
 */
using System;
using System.Drawing;
using Quavito.Eva.Attributes;

namespace Quavito.Eva.Core
{
    /// <summary>
    /// Represents a collection of meta field resources
    /// </summary>
    [CLSCompliant(false)]
    public class MetaFieldResources : IMetaFieldResources
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public MetaFieldResources( IMetaField owner )
        {
            if( owner == null )
            {
                throw new ArgumentNullException( "owner" );
            }
            this._owner = owner;
        }

        #endregion

        #region Message Resources

        public string FieldName
        {
            get
            {
                if( !this._analysed ) this.AnalyseResources();
                // Falls back to the owner's Name when no SingleName attribute supplied an
                // identifier; the other properties pass a null identifier on to the owner instead.
                return ( this._fieldName != null ) ? this._owner.GetResourceString( this._fieldName ) : this._owner.Name;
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

        public string EmptyReference
        {
            get
            {
                if( !this._analysed ) AnalyseResources();
                return this._owner.GetResourceString( this._emptyRef );
            }
        }

        public Icon FieldIcon
        {
            get
            {
                if( !this._analysed ) AnalyseResources();
                return this._owner.GetResourceIcon( this._fieldIcon );
            }
        }

        #endregion

        #region Internal Methods

        private void AnalyseResources()
        {
            foreach( ResourceAttribute attribute in this._owner.Reflector.GetAttributes( typeof( ResourceAttribute ) ) )
            {
                // Unrecognised names are skipped, and a repeated name keeps the Id of the
                // attribute enumerated last.
                switch( attribute.Name )
                {
                    // Attribute names differ from the property names here: SingleName feeds
                    // FieldName, SingleIcon feeds FieldIcon and EmptyRef feeds EmptyReference.
                    case "SingleName":
                        this._fieldName = attribute.Id;
                        break;

                    case "EmptyRef":
                        this._emptyRef = attribute.Id;
                        break;

                    case "Tooltip":
                        this._tooltip = attribute.Id;
                        break;

                    case "SingleIcon":
                        this._fieldIcon = attribute.Id;
                        break;
                }
            }
            // Marked only after the loop, so a scan that throws is retried on the next property
            // read.
            this._analysed = true;
        }

        #endregion

        #region Private Members

        private readonly IMetaField _owner;
        private string _fieldName;
        private string _emptyRef;
        private string _tooltip;
        private string _fieldIcon;
        private Boolean _analysed = false;

        #endregion
    }
}
