/*
 * Method attribute that may appear several times on one method, each instance carrying one
 * CallbackType.
 */
using System;

namespace Quavito.Goma.Attributes
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CallbackAttribute : Attribute
    {
        private CallbackType callbackType_;

        public CallbackAttribute(CallbackType callbackType)
        {
            callbackType_ = callbackType;
        }

        public CallbackType CallbackType
        {
            get
            {
                return callbackType_;
            }
        }
    }
}
