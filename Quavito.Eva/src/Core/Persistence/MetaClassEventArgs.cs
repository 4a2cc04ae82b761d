/*
 * Event data carrying a metaclass and a flag; a null metaclass is rejected at construction.
 */
namespace Quavito.Eva.Core.Persistence
{
    /// <summary>
    /// Summary description for MetaClassEventArgs.
    /// </summary>
    public sealed class MetaClassEventArgs : System.EventArgs
    {
        private readonly bool _embeddedMetaClass;
        private readonly MetaClass _metaClass;

        public MetaClassEventArgs(MetaClass metaClass, bool embeddedMetaClass)
        {
            if (metaClass == null)
            {
                throw new System.ArgumentNullException("metaClass");
            }
            this._metaClass = metaClass;
            this._embeddedMetaClass = embeddedMetaClass;
        }

        public MetaClass MetaClass
        {
            get { return this._metaClass; }
        }

        /// <summary>
        /// Returns the flag that was passed to the constructor as embeddedMetaClass.
        /// </summary>
        public bool CompositeMetaClass
        {
            get { return this._embeddedMetaClass; }
        }
    }
}
