namespace Quavito.Eva.Core.Persistence
{
    using System;

    /// <summary>
    /// Returns the instance that is being extracted by the mapper factory/proxy
    /// </summary>
    public class ExtractDataEventArgs : EventArgs
    {
        private readonly MetaClass _metaClass;
        private readonly object _instance;
        private IData _data;
        /// <summary>
        /// Constructor for ExtractDataEventArgs
        /// </summary>
        /// <param name="metaClass">Class info for the instance</param>
        /// <param name="instance">The instance that is being extracted</param>
        public ExtractDataEventArgs(MetaClass metaClass, object instance)
        {
            // Both arguments are required. Data stays null until the default extractor or a
            // handler sets it.
            if (metaClass == null)
            {
                throw new ArgumentNullException("metaClass");
            }
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            this._metaClass = metaClass;
            this._instance = instance;
        }
        /// <summary>
        /// The meta class of the instance
        /// </summary>
        public MetaClass MetaClass
        {
            get
            {
                return this._metaClass;
            }
        }
        /// <summary>
        /// Holds the class instance that is being extracted.
        /// </summary>
        public object Instance
        {
            get
            {
                return this._instance;
            }
        }
        /// <summary>
        /// The data prepared by the default extractor, the receiver may evaluate the data and make modifications.
        /// </summary>
        public IData Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }
    }
}
