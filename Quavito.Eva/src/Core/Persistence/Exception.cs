using System;
using System.Runtime.Serialization;

namespace Quavito.Eva.Core.Persistence
{
    /// <summary>
    /// general application exceptions
    /// </summary>
    [Serializable]
    public class Exception : Quavito.Services.Exceptions.Exception
    {
        #region Members
        internal const string Warn_2_TransactionIsReadOnly = "Running transaction is readonly.";
        /// <summary>
        /// Meta references are not serialized. After deserialization these properties are null.
        /// </summary>
        [NonSerialized]
        private object persistentObject_;
        [NonSerialized]
        private MetaField field_;
        [NonSerialized]
        private MetaConstraint constraint_;

        /// <summary>
        /// This flag is not written by GetObjectData either, so it reads false after
        /// deserialization.
        /// </summary>
        private bool _databaseException = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Standard constructor to create exception.
        /// </summary>
        public Exception() : base("") { }

        /// <summary>
        /// Constructor for create exception.
        /// </summary>
        /// <param name="message"></param>
        public Exception(string message)
            : base(message)
        {
            // Empty
        }

        /// <summary>
        /// Constructor to create exception to change others exception as type of exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        public Exception(string message, Exception exception)
            : base(message, exception)
        {
            // Empty
        }

        protected Exception(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Empty
        }
        #endregion

        #region Methods
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Constructor for create exception.
        /// </summary>
        /// <param name="type"> Exception Type </param>
        /// <param name="message"></param>
        public Exception(Quavito.Services.Exceptions.ExceptionType type, string message)
            : base(AddVersionInfo(message))
        {
            this.ExceptionType = type;
            // -1 marks an exception without a specific number.
            this.Number = -1;
        }

        /// <summary>
        /// Constructor to create type with types to change subcalls.
        /// </summary>
        /// <param name="message"> message for exception</param>
        /// <param name="exception"> exception for type </param>
        public Exception(string message, System.Exception exception)
            : base(AddVersionInfo(message), exception)
        {
            // The two-string-argument constructor has no type parameter, so it defaults to Warn.
            this.ExceptionType = Quavito.Services.Exceptions.ExceptionType.Warn;
        }
        #endregion

        #region Internals
        /// <summary>
        /// Constructor for create exception.
        /// </summary>
        /// <param name="type"> Exception Type </param>
        /// <param name="number"> idenfinied number of type</param>
        /// <param name="message"> message of exception</param>
        internal Exception(Quavito.Services.Exceptions.ExceptionType type, int number, string message)
            : base(AddVersionInfo(message))
        {
            this.ExceptionType = type;
            this.Number = number;
        }

        /// <summary>
        /// Constructor to create type with types to change subcalls.
        /// </summary>
        /// <param name="exception"> exception for type </param>
        /// <param name="message"> message for exception</param>
        /// <param name="exType"> Exception Type</param>
        internal Exception(System.Exception exception, string message, Quavito.Services.Exceptions.ExceptionType exType)
            : base(AddVersionInfo(message), exception)
        {
            this.ExceptionType = exType;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns associated persistent object instance
        /// </summary>
        public object PersistentObject
        {
            get { return persistentObject_; }
            set { persistentObject_ = value; }
        }

        /// <summary>
        /// Returns associated MetaField instance
        /// </summary>
        public MetaField Field
        {
            get { return field_; }
            set { field_ = value; }
        }

        /// <summary>
        /// Returns wether an exception has sourced from the database driver
        /// </summary>
        public bool DatabaseException
        {
            get { return _databaseException; }
            set { _databaseException = value; }
        }

        /// <summary>
        /// Returns the meta constraint which has cause this exception to be thrown
        /// </summary>
        public MetaConstraint Constraint
        {
            get { return constraint_; }
            set { constraint_ = value; }
        }
        #endregion

        #region Private Methods

        private static string AddVersionInfo(string message)
        {
            Version version = typeof(Exception).Assembly.GetName().Version;
            message = "(" + typeof(Exception).Assembly.GetName().Name + " " + version.ToString() + ") " + message;
            return message;
        }
        #endregion
    }
}
