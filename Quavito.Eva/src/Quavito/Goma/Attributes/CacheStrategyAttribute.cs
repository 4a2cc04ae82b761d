/*
 * Class-level attribute carrying a cache strategy, a SelectAll flag (default false) and a cache
 * time stored in seconds (default 3600). Both time properties share that one field.
 */
using System;

namespace Quavito.Goma.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class CacheStrategyAttribute : Attribute
    {
        private CacheStrategyType _cacheStrategyType;
        private bool _selectAll = false;
        private int _cacheTimeInSeconds = 3600;

        public CacheStrategyAttribute(CacheStrategyType cacheStrategyType)
        {
            _cacheStrategyType = cacheStrategyType;
        }

        public CacheStrategyType CacheStrategyType
        {
            get { return _cacheStrategyType; }
        }

        /// <summary>
        /// Minutes are derived by integer division, so 90 seconds reads as 1 minute, and setting 2
        /// stores 120 seconds.
        /// </summary>
        public int CacheTimeInMin
        {
            get { return (_cacheTimeInSeconds/60); }
            set { _cacheTimeInSeconds = value*60; }
        }

        public int CacheTimeInSeconds
        {
            get { return _cacheTimeInSeconds; }
            set { _cacheTimeInSeconds = value; }
        }

        public bool SelectAll
        {
            get { return _selectAll; }
            set { _selectAll = value; }
        }
    }
}
