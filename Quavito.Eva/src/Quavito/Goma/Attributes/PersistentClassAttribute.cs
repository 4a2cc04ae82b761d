/*
 * Class-level attribute giving a persistent class its name, cache type and concurrency mode, plus
 * an Abstract flag that defaults to false. The two-argument constructor uses
 * ConcurrencyMode.Default; the three-argument one chains to it and then replaces the mode.
 */
using System;
using Quavito.Eva;

namespace Quavito.Goma.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PersistentClassAttribute : Attribute
    {
        private readonly ConcurrencyMode _concurrencyMode;
        private readonly Type _cacheType;
        private readonly string _name;
        private bool _abstract;

        /// <summary>
        /// Chaining runs the shared assignments first; the readonly mode field may still be
        /// reassigned in this constructor body.
        /// </summary>
        public PersistentClassAttribute(string name, Type cacheType, ConcurrencyMode concurrencyMode)
            : this(name, cacheType)
        {
            _concurrencyMode = concurrencyMode;
        }

        public PersistentClassAttribute(string name, Type cacheType)
        {
            _cacheType = cacheType;
            _name = name;
            _concurrencyMode = ConcurrencyMode.Default;
            _abstract = false;
        }

        public ConcurrencyMode ConcurrencyMode
        {
            get { return _concurrencyMode; }
        }

        public string Name
        {
            get { return _name; }
        }

        public Type CacheType
        {
            get { return _cacheType; }
        }

        public bool Abstract
        {
            get { return _abstract; }
            set { _abstract = value; }
        }
    }
}
