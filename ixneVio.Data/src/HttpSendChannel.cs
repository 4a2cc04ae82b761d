/*
 * Holds the settings of an HTTP send channel as one persisted record. Each stored property reads
 * and writes a named slot of `_data` through its persistence `IData` view and casts the value on
 * read. The attributes map each property to a column and a managed field, and rank it by number in
 * the "Default" and "Detailed" visibility contexts. In both contexts the order runs Direction 1,
 * Name 2, MimeType 3, HttpVersion 4, Authenticate 5 and the three credential strings 6 to 8, while
 * BaseURI appears only in "Default" at 9. Name is read-only and viewed through the CoreChannel
 * reference, and Direction and AddressType are fixed values with no storage.
 */
namespace ixneVio.Data {
    using System;
    using Quavito.Eva;
    using Quavito.Eva.Attributes;
    using Quavito.Goma;
    using Quavito.Goma.Attributes;
    
    
    /// <summary>
    //<summary xml:lang="pt-BR">
    ///Canal de Envio Http.
    ///</summary>
    [TableAttribute("HttpSendChannel", typeof(HttpSendChannel))]
    [ManagedClassAttribute(Application = typeof(Application))]
    [PersistentClassAttribute("HttpSendChannel", typeof(InstanceTable))]
    public class HttpSendChannel : IChannel {
        
        /// <summary>
        /// The backing record for every stored property. The constructor leaves it unassigned, so
        /// the field marked with DataFieldAttribute must be set from outside before any property is
        /// touched; until then each accessor throws NullReferenceException.
        /// </summary>
        [DataFieldAttribute]
        private Quavito.Eva.Core.IData _data;
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Construtor de HttpSendChannel.
        ///</summary>
        public HttpSendChannel() {
        }
        
        /// <summary>
        /// A private identity key, declared as the Oid column and mandatory in both the column and
        /// the managed field. It has no public accessor, so outside code reaches it only through
        /// the attributes or the "Oid" slot.
        /// </summary>
        [PersistentFieldAttribute("Oid")]
        [ManagedFieldAttribute(Mandatory = true)]
        [ColumnAttribute("Oid", Oid = true, Mandatory = true)]
        private Guid Oid {
            get {
                // This unboxes to Guid, so a null slot throws NullReferenceException and a slot of
                // another type throws InvalidCastException.
                return (Guid)((Quavito.Eva.Core.Persistence.IData)this._data)["Oid"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["Oid"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Aplicação à qual o objeto pertence.
        ///</summary>
        public Application Application {
            get {
                // The owning application comes from the record itself rather than from a named
                // slot, and is cast to this assembly's Application type.
                return (Application)this._data.Application;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///CoreChannel.
        ///</summary>
        [ReferenceAttribute("HttpSendChannelHttpSendChannelCoreChannelCoreChannel", typeof(CoreChannel), Association = true, First = true, Bidirectional = false)]
        [PersistentFieldAttribute("CoreChannel")]
        [ColumnAttribute("CoreChannel_oid")]
        [ManagedFieldAttribute]
        [RelationshipAttribute(typeof(CoreChannel), Reference = true)]
        public CoreChannel CoreChannel {
            get {
                // A reference cast, so a null slot returns null, but a slot holding another type
                // throws InvalidCastException.
                return (CoreChannel)((Quavito.Eva.Core.Persistence.IData)this._data)["CoreChannel"];
            }
            // Changing this reference also changes what Name reports, because Name is declared as
            // the "Name" field viewed through CoreChannel.
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["CoreChannel"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Name
        ///</summary>
        [VisibilityContextAttribute("Detailed", 2)]
        [ManagedFieldAttribute(ViewedField = "Name", ReferenceField = "CoreChannel")]
        [VisibilityContextAttribute("Default", 2)]
        public string Name {
            // There is no setter, so the name can only change on the referenced CoreChannel or
            // through the "Name" slot of the record.
            get {
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["Name"];
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Direção do recurso.
        ///</summary>
        [VisibilityContextAttribute("Detailed", 1)]
        [ManagedFieldAttribute(ProxyField = true)]
        [VisibilityContextAttribute("Default", 1)]
        public ixneVio.Api.ChannelDirection Direction {
            get {
                // The value is constant and does not depend on the record; ProxyField = true marks
                // it as a managed field with no column.
                return ixneVio.Api.ChannelDirection.Send;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Authenticate.
        ///</summary>
        [ManagedFieldAttribute(Default = false)]
        [VisibilityContextAttribute("Detailed", 5)]
        [ColumnAttribute("Authenticate")]
        [PersistentFieldAttribute("Authenticate")]
        [VisibilityContextAttribute("Default", 5)]
        public bool Authenticate {
            get {
                // This unboxes to bool, so a slot left null throws. The managed default of false
                // gives the slot a value when the framework applies it.
                return (bool)((Quavito.Eva.Core.Persistence.IData)this._data)["Authenticate"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["Authenticate"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///AuthenticateUser.
        ///</summary>
        [ManagedFieldAttribute]
        [VisibilityContextAttribute("Default", 6)]
        [PersistentFieldAttribute("AuthenticateUser")]
        [VisibilityContextAttribute("Detailed", 6)]
        [ColumnAttribute("AuthenticateUser")]
        public string AuthenticateUser {
            get {
                // This is plain string storage with no check against Authenticate, so it can hold
                // a value while Authenticate is false.
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["AuthenticateUser"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["AuthenticateUser"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///AuthenticatePassword.
        ///</summary>
        [ManagedFieldAttribute]
        [ColumnAttribute("AuthenticatePassword")]
        [PersistentFieldAttribute("AuthenticatePassword")]
        [VisibilityContextAttribute("Default", 7)]
        [VisibilityContextAttribute("Detailed", 7)]
        public string AuthenticatePassword {
            get {
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["AuthenticatePassword"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["AuthenticatePassword"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///AuthenticateDomain.
        ///</summary>
        [VisibilityContextAttribute("Detailed", 8)]
        [PersistentFieldAttribute("AuthenticateDomain")]
        [VisibilityContextAttribute("Default", 8)]
        [ManagedFieldAttribute]
        [ColumnAttribute("AuthenticateDomain")]
        public string AuthenticateDomain {
            // Together with AuthenticateUser and AuthenticatePassword, this field follows
            // Authenticate directly, at positions 6 to 8 in both contexts.
            get {
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["AuthenticateDomain"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["AuthenticateDomain"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///MimeType.
        ///</summary>
        [VisibilityContextAttribute("Detailed", 3)]
        [ManagedFieldAttribute(Default = "application/octet-stream")]
        [ColumnAttribute("MimeType")]
        [PersistentFieldAttribute("MimeType")]
        [VisibilityContextAttribute("Default", 3)]
        public string MimeType {
            get {
                // The managed default is "application/octet-stream", so that value appears when no
                // type has been set.
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["MimeType"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["MimeType"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///HttpVersion.
        ///</summary>
        [ColumnAttribute("HttpVersion", DimensionOne = 5)]
        [VisibilityContextAttribute("Default", 4)]
        [ManagedFieldAttribute(Default = "1.0")]
        [VisibilityContextAttribute("Detailed", 4)]
        [PersistentFieldAttribute("HttpVersion")]
        public string HttpVersion {
            get {
                // The managed default is "1.0", and the column carries DimensionOne = 5.
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["HttpVersion"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["HttpVersion"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Tipo de Endereço
        ///</summary>
        [ManagedFieldAttribute(Default = ixneVio.Api.AddressType.None, ProxyField = true)]
        public ixneVio.Api.AddressType AddressType {
            get {
                // The getter returns Http whatever the attribute says, so the declared default of
                // None is never what this property reports.
                return ixneVio.Api.AddressType.Http;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///BaseURI.
        ///</summary>
        [PersistentFieldAttribute("BaseURI")]
        [ManagedFieldAttribute]
        [VisibilityContextAttribute("Default", 9)]
        [ColumnAttribute("BaseURI")]
        public string BaseURI {
            // This field is ranked only in the "Default" context, at 9, so it follows all eight
            // fields listed there before it and has no place in "Detailed".
            get {
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["BaseURI"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["BaseURI"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Classe que representa os campos de HttpSendChannel.
        ///</summary>
        public class Fields {
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Identificador único
            ///</summary>
            internal const string Oid = "Oid";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///CoreChannel.
            ///</summary>
            public const string CoreChannel = "CoreChannel";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Name
            ///</summary>
            public const string Name = "Name";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Direção do recurso.
            ///</summary>
            public const string Direction = "Direction";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Authenticate.
            ///</summary>
            public const string Authenticate = "Authenticate";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///AuthenticateUser.
            ///</summary>
            public const string AuthenticateUser = "AuthenticateUser";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///AuthenticatePassword.
            ///</summary>
            public const string AuthenticatePassword = "AuthenticatePassword";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///AuthenticateDomain.
            ///</summary>
            public const string AuthenticateDomain = "AuthenticateDomain";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///MimeType.
            ///</summary>
            public const string MimeType = "MimeType";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///HttpVersion.
            ///</summary>
            public const string HttpVersion = "HttpVersion";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Tipo de Endereço
            ///</summary>
            public const string AddressType = "AddressType";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///BaseURI.
            ///</summary>
            public const string BaseURI = "BaseURI";
        }
    }
}
