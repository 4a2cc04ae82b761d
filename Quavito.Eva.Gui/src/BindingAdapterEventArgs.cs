using Quavito.Eva.Core;

namespace Quavito.Eva.Gui
{
    /// <summary>
    /// Adapter event args for the <see cref="BindingManager" />.
    /// </summary>
    public class BindingAdapterEventArgs : AdapterEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="BindingAdapterEventArgs" /> class.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        public BindingAdapterEventArgs(IBindingAdapter adapter) : base(adapter)
        {
        }

        /// <summary>
        /// Gets the application.
        /// </summary>
        /// <value>The application.</value>
        public Application Application
        {
            get
            {
                // Throws if the adapter is not an IBindingAdapter, since Adapter casts without
                // checking.
                return Adapter.Application;
            }
        }

        /// <summary>
        /// Gets the adapter that handles the data.
        /// </summary>
        public IBindingAdapter Adapter
        {
            get
            {
                return (IBindingAdapter)base.Adapter;
            }
        }

    }
}
