/*
 * Holds database adapter capability flags, all false by default, that Init can override from a
 * NameValueCollection keyed by the Tag constants. Each property setter first calls CouldChange, so
 * after SetLocked any assignment throws; Init writes the fields directly and skips that check. A
 * separate string table is pre-filled by the constructor with change-adapter assembly and class
 * names, and TraceCapabilities prints only that table, not the flags.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Quavito.Services.Tracing;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	/// <summary>
	/// Summary description for Capabilities.
	/// </summary>
    [Serializable]
    public class Capabilities
    {
        /// <summary>
        /// Keys looked up in the collection passed to Init.
        /// </summary>
        public const string CascadingDeleteFkeySideTag = "Quavito.Persistence.CascadingDeleteFkeySide";
        public const string CascadingDeleteToSelfTag = "Quavito.Persistence.CascadingDeleteToSelf";
        public const string SupportsDefaultValuesTag = "Quavito.Persistence.SupportsDefaultValues";
        public const string ConstraintsInitiallyDeferredTag = "Quavito.Persistence.ConstraintsInitiallyDeferred";
        public const string CascadingDeleteContainerSideTag = "Quavito.Persistence.CascadingDeleteContainerSide";
        public const string SupportsServerChangedAtTag = "Quavito.Persistence.SupportsServerChangedAt";
        public const string SupportsConnectionPoolingTag = "Quavito.Persistence.SupportsConnectionPooling";
        public const string CaseSensitiveStringCompareTag = "Quavito.Persistence.CaseSensitiveStringCompare";

        /// <summary>
        /// Keys of the string table capabilities_; they are not read from the collection.
        /// </summary>
        public const string ChangeAdapterAssemblyTag = "Quavito.Persistence.ChangeAdapterAssembly";
        public const string ChangeAdapterClassTag = "Quavito.Persistence.ChangeAdapterClass";

        private bool _cascadingDeleteContainerSide = false;
        private bool _constraintsInitiallyDeferred = false;
        private bool _supportsDefaultValues = false;
        private bool _cascadingDeleteToSelf = false;
        private bool _cascadingDeleteFkeySide = false;
        private bool _supportsServerChangedAt = false;
        /// <summary>
        /// Backing field of SupportsConnectionPooling.
        /// </summary>
        private bool _supportsFastReconnect = false;
        private bool _caseSensitiveStringCompare = false;

        /// <summary>
        /// String table; only the constructor's two defaults are ever added.
        /// </summary>
        private Hashtable capabilities_ = new Hashtable();
        private bool _locked = false;

        /// <summary>
        /// A missing key keeps defaultValue. A present value goes through Convert.ToBoolean, which
        /// accepts "true"/"false" in any case with surrounding whitespace and throws
        /// FormatException otherwise, e.g. " True " gives true and "yes" throws.
        /// </summary>
        public static bool BoolValue(NameValueCollection valueCollection, string key, bool defaultValue)
        {
            bool val = defaultValue;
            if (valueCollection[key] != null)
                val = Convert.ToBoolean(valueCollection[key]);
            return val;
        }

        /// <summary>
        /// Each current value serves as the default, so keys absent from the collection leave their
        /// flag unchanged and repeated calls merge.
        /// </summary>
        public void Init(NameValueCollection valueCollection)
        {
            _cascadingDeleteContainerSide = BoolValue(valueCollection, CascadingDeleteContainerSideTag, _cascadingDeleteContainerSide);
            _cascadingDeleteToSelf = BoolValue(valueCollection, CascadingDeleteToSelfTag, _cascadingDeleteToSelf);
            _cascadingDeleteFkeySide = BoolValue(valueCollection, CascadingDeleteFkeySideTag, _cascadingDeleteFkeySide);
            _supportsDefaultValues = BoolValue(valueCollection, SupportsDefaultValuesTag, _supportsDefaultValues);
            _constraintsInitiallyDeferred = BoolValue(valueCollection, ConstraintsInitiallyDeferredTag, _constraintsInitiallyDeferred);
            _supportsFastReconnect = BoolValue(valueCollection, SupportsConnectionPoolingTag, _supportsFastReconnect);
            _supportsServerChangedAt = BoolValue(valueCollection, SupportsServerChangedAtTag, _supportsServerChangedAt);
            _caseSensitiveStringCompare = BoolValue(valueCollection, CaseSensitiveStringCompareTag, _caseSensitiveStringCompare);
        }

        public Capabilities()
        {
            using (new ScopeTrace(GomaTrace.TraceSwitch.TraceVerbose, "(IConnection , System.Xml.XmlDocument , string )"))
            {
                // Defaults
                capabilities_.Add(ChangeAdapterAssemblyTag, "Persistence.DbChangeAdapter.dll");
                capabilities_.Add(ChangeAdapterClassTag, "SqlServerChangeController");

                if (GomaTrace.StartupSwitch.TraceVerbose)
                    TraceCapabilities();
            }
        }

        [Obsolete("will be deleted in a future version")]
        public string ChangeAdapterAssembly
        {
            get
            {
                return this[ChangeAdapterAssemblyTag];
            }
        }

        [Obsolete("will be deleted in a future version")]
        public string ChangeAdapterClass
        {
            get
            {
                return this[ChangeAdapterClassTag];
            }
        }

        public void TraceCapabilities()
        {
            TraceCapabilities("Capabilities:");
        }

        public void TraceCapabilities(string info)
        {
            // Output appears only when the startup switch's info level is on, one " key=value"
            // line per table entry.
            if (GomaTrace.StartupSwitch.TraceInfo)
            {
                GomaTrace.WriteLine(info);
                foreach (string capability in capabilities_.Keys)
                    GomaTrace.WriteLine(" " + capability + "=" + capabilities_[capability]);
            }
        }

        /// <summary>
        /// Returns null for a missing key or a value that is not a string.
        /// </summary>
        private string this[string capability]
        {
            get
            {
                return capabilities_[capability] as string;
            }
        }

        public bool CascadingDeleteToSelf
        {
            get { return _cascadingDeleteToSelf; }
            set
            {
                CouldChange();
                _cascadingDeleteToSelf = value;
            }
        }

        public bool ConstraintsInitiallyDeferred
        {
            get { return _constraintsInitiallyDeferred; }
            set
            {
                CouldChange();
                _constraintsInitiallyDeferred = value;
            }
        }

        public bool SupportsDefaultValues
        {
            get { return _supportsDefaultValues; }
            set
            {
                CouldChange();
                _supportsDefaultValues = value;
            }
        }

        public bool CascadingDeleteFkeySide
        {
            get { return _cascadingDeleteFkeySide; }
            set
            {
                CouldChange();
                _cascadingDeleteFkeySide = value;
            }
        }

        public bool CascadingDeleteContainerSide
        {
            get { return _cascadingDeleteContainerSide; }
            set
            {
                CouldChange();
                _cascadingDeleteContainerSide = value;
            }
        }

        public bool SupportsServerChangedAt
        {
            get { return _supportsServerChangedAt; }
            set
            {
                CouldChange();
                _supportsServerChangedAt = value;
            }
        }
       
        public bool SupportsConnectionPooling
        {
            get { return _supportsFastReconnect; }
            set
            {
                CouldChange();
                _supportsFastReconnect = value;
            }
        }
      
        public bool CaseSensitiveStringCompare
        {
            get { return _caseSensitiveStringCompare; }
            set
            {
                CouldChange();
                _caseSensitiveStringCompare = value;
            }
        }

        /// <summary>
        /// Called by every setter before it writes.
        /// </summary>
        private void CouldChange()
        {
            if (_locked)
                throw new Quavito.Services.Exceptions.Exception("Capabilities could not change at this time. Capabilities must be set during start up time.");
        }

        /// <summary>
        /// One-way: nothing in this class clears the lock.
        /// </summary>
        internal void SetLocked()
        {
            _locked = true;
        }
    }
}
