namespace Quavito.Collections
{
    using System;

    /// <summary>
    /// The event information arguments for ISet.Inserted and ISet.Removed events.
    /// </summary>
    public class SetEventArgs : EventArgs
    {
        /// <summary>
        /// May be null, since the constructor does not check its argument.
        /// </summary>
        private readonly object _element;

        #region Constructors
        #region SetEventArgs()
        /// <summary>
        /// Constructor. Creates a new set event arguments object for the given element.
        /// </summary>
        /// <param name="element"></param>
        public SetEventArgs(object element)
        {
            _element = element;
        }
        #endregion
        #endregion

        #region Methods
        #region Element

        /// <summary>
        /// The element that was inserted or removed from the set.
        /// </summary>
        public object Element
        {
            get
            {
                return _element;
            }
        }
        #endregion
        #endregion
    }
}
