/*
 * Marker attribute for fields; it carries no data.
 */
using System;

namespace Quavito.Goma.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class DataFieldAttribute : Attribute
    {
    }
}
