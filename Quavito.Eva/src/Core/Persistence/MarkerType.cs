/*
 * Wraps a previous value in a marker object. SimpleMark hands out one shared marker with a null
 * old value, and IsStandardMark recognises any marker by its exact type.
 */
namespace Quavito.Eva.Core.Persistence
{
    /// <summary>
    /// Summary description for MarkerType.
    /// </summary>
    public sealed class MarkerType
    {
        public static object SimpleMark
        {
            get { return MarkerType.notLoadedSingleton_; }
        }

        public static bool IsStandardMark(object value)
        {
            return value != null && value.GetType() == typeof (MarkerType);
        }

        /// <summary>
        /// Shared by every SimpleMark call.
        /// </summary>
        private static MarkerType notLoadedSingleton_ = new MarkerType(null);

        private object _oldValue;

        public MarkerType(object oldValue)
        {
            this._oldValue = oldValue;
        }

        public object OldValue
        {
            get { return this._oldValue; }
        }
    }
}
