/*
 * Renders an instance either through the formatter of one describing meta-field, chosen by name,
 * or through ToString when no name is set. The field lookup is lazy and cached, and changing
 * DescribingField clears the cache.
 */
using System;

namespace Quavito.Eva.Core.Formatters
{
    public class DefaultClassFormatter : ClassFormatter
    {
        private IMetaField _metaField = null;
        private string _describingField = null;
        public DefaultClassFormatter(CreationContext context) : base(context)
        {
            
        }
        public string DescribingField
        {
            get { return _describingField; }
            set
            {
                _describingField = value;
                // Clearing the cache makes the next read look up the new name.
                _metaField = null;
            }
        }
        protected IMetaField MetaField
        {
            get
            {
                if (_metaField == null && 
                    _describingField != null && _describingField.Length > 0)
                {
                    IMetaClass metaClass = MetaClass;
                    // The lookup happens on first use, so a name that yields no meta-field throws
                    // ArgumentException here, not when the name is set.
                    _metaField = metaClass.MetaFields[_describingField];
                    if (_metaField == null)
                    {
                        throw new ArgumentException("Meta-class '" + MetaClass.FullName +
                            "' does not have a meta-field named '" + _describingField + "'.");
                    }
                }
                return _metaField;
            }
        }
        public override string Format(FormatType type, object instance)
        {
            if (instance == null) {
                throw new ArgumentNullException("instance"); }
            // Value is mapped to Display so that the describing field's formatter receives the
            // instance and reads the field from it, rather than treating the instance as a raw
            // value.
            if (type == FormatType.Value) {
                type = FormatType.Display;
            }
            string result = null;   
            if (_describingField != null && _describingField.Length > 0)
            {
                result = MetaField.Formatter.Format(type, instance);
            }
            else {
                result = instance.ToString();
            }
            return result;
        }
    }
}
