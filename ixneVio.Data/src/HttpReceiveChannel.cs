namespace ixneVio.Data {
    using System;
    using Quavito.Eva;
    using Quavito.Eva.Attributes;
    using Quavito.Goma;
    using Quavito.Goma.Attributes;
    
    
    /// <summary>
    //<summary xml:lang="pt-BR">
    ///Classe que representa um canal de Recepção http.
    ///</summary>
    [TableAttribute("HttpReceiveChannel", typeof(HttpReceiveChannel))]
    [PersistentClassAttribute("HttpReceiveChannel", typeof(InstanceTable))]
    [ManagedClassAttribute(Application = typeof(Application))]
    public class HttpReceiveChannel : IChannel {
        
        /// <summary>
        /// Every property reads and writes through this record, keyed by the field name. It must be
        /// set before any member is used, or each access throws.
        /// </summary>
        [DataFieldAttribute]
        private Quavito.Eva.Core.IData _data;
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Construtor de HttpReceiveChannel.
        ///</summary>
        public HttpReceiveChannel() {
        }
        
        /// <summary>
        /// Private identity column. Mandatory in both the table and the managed layer, so a record
        /// cannot be saved without it.
        /// </summary>
        [ColumnAttribute("Oid", Oid = true, Mandatory = true)]
        [ManagedFieldAttribute(Mandatory = true)]
        [PersistentFieldAttribute("Oid")]
        private Guid Oid {
            get {
                // The cast unboxes directly to Guid, so a stored null or a value of another type
                // throws instead of yielding Guid.Empty.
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
                // The owning application comes from the record itself; this channel has no field
                // of its own for it.
                return (Application)this._data.Application;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///CoreChannel.
        ///</summary>
        [ColumnAttribute("CoreChannel_oid")]
        [ManagedFieldAttribute]
        [ReferenceAttribute("CoreChannelCoreChannelHttpReceiveChannelHttpReceiveChannel", typeof(CoreChannel), Association = true, Second = true, Bidirectional = false)]
        [RelationshipAttribute(typeof(CoreChannel), Reference = true)]
        [PersistentFieldAttribute("CoreChannel")]
        public CoreChannel CoreChannel {
            get {
                // Returns null when no CoreChannel is linked; the cast does not throw on null.
                return (CoreChannel)((Quavito.Eva.Core.Persistence.IData)this._data)["CoreChannel"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["CoreChannel"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Nome
        ///</summary>
        [ManagedFieldAttribute(ViewedField = "Name", ReferenceField = "CoreChannel")]
        public string Name {
            // Read-only. Per the attribute, the value is the Name viewed through the CoreChannel
            // reference, so it is changed on the CoreChannel.
            get {
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["Name"];
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Direção do recurso.
        ///</summary>
        [ManagedFieldAttribute(ProxyField = true)]
        public ixneVio.Api.ChannelDirection Direction {
            get {
                // Constant and not persisted. Any channel of this class is always a receiving
                // channel.
                return ixneVio.Api.ChannelDirection.Receive;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///URI.
        ///</summary>
        [PersistentFieldAttribute("URI")]
        [VisibilityContextAttribute("Default", 10)]
        [ManagedFieldAttribute]
        [ColumnAttribute("URI")]
        public string URI {
            get {
                // Null when no URI has been stored; callers must allow for that.
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["URI"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["URI"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///UseTLS.
        ///</summary>
        [VisibilityContextAttribute("Default", 20)]
        [ColumnAttribute("UseTLS")]
        [PersistentFieldAttribute("UseTLS")]
        [ManagedFieldAttribute]
        public bool UseTLS {
            get {
                // Unboxing to bool throws if the stored value is null, so the record must hold a
                // value before this is read.
                return (bool)((Quavito.Eva.Core.Persistence.IData)this._data)["UseTLS"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["UseTLS"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///CertificateFile.
        ///</summary>
        [ColumnAttribute("CertificateFile")]
        [ManagedFieldAttribute]
        [VisibilityContextAttribute("Default", 30)]
        [PersistentFieldAttribute("CertificateFile")]
        public string CertificateFile {
            get {
                // Only shown next to UseTLS; this class does not check that a file is set when
                // UseTLS is true.
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["CertificateFile"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["CertificateFile"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Tipo de Endereço
        ///</summary>
        [ManagedFieldAttribute(Default = ixneVio.Api.AddressType.None, ProxyField = true)]
        public ixneVio.Api.AddressType AddressType {
            get {
                // Always Http whatever the stored value, even though the managed default is None;
                // the attribute's default does not reach this getter.
                return ixneVio.Api.AddressType.Http;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Exclui o canal.
        ///</summary>
        [ManagedMethodAttribute(MethodType.Delete)]
        public void Delete() {
            this._data.Delete();
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Positive Answer Document.
        ///</summary>
        [ManagedFieldAttribute]
        [ColumnAttribute("PositiveAnswerDocument")]
        [PersistentFieldAttribute("PositiveAnswerDocument")]
        [VisibilityContextAttribute("Default", 50)]
        public string PositiveAnswerDocument {
            get {
                // Null when no positive answer document is stored.
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["PositiveAnswerDocument"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["PositiveAnswerDocument"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Send Answer Documents.
        ///</summary>
        [ManagedFieldAttribute]
        [VisibilityContextAttribute("Default", 60)]
        [PersistentFieldAttribute("SendAnswerDocuments")]
        [ColumnAttribute("SendAnswerDocuments")]
        public bool SendAnswerDocuments {
            get {
                // Like UseTLS, this unboxes directly and throws on a null value.
                return (bool)((Quavito.Eva.Core.Persistence.IData)this._data)["SendAnswerDocuments"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["SendAnswerDocuments"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Negative Answer Document.
        ///</summary>
        [PersistentFieldAttribute("NegativeAnswerDocument")]
        [ManagedFieldAttribute]
        [ColumnAttribute("NegativeAnswerDocument")]
        [VisibilityContextAttribute("Default", 70)]
        public string NegativeAnswerDocument {
            get {
                // Null when no negative answer document is stored.
                return (string)((Quavito.Eva.Core.Persistence.IData)this._data)["NegativeAnswerDocument"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["NegativeAnswerDocument"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///ProxyBehaviour.
        ///</summary>
        [PersistentFieldAttribute("ProxyBehaviour")]
        [VisibilityContextAttribute("Default", 80)]
        [ManagedFieldAttribute(Default = HttpReceiveChannel.ProxyHandling.None)]
        [ColumnAttribute("ProxyBehaviour")]
        public HttpReceiveChannel.ProxyHandling ProxyBehaviour {
            get {
                // The stored value is cast straight to the enum. A number outside 0 to 2 still
                // yields an unnamed ProxyHandling value, not an error.
                return (HttpReceiveChannel.ProxyHandling)((Quavito.Eva.Core.Persistence.IData)this._data)["ProxyBehaviour"];
            }
            set {
                ((Quavito.Eva.Core.Persistence.IData)this._data)["ProxyBehaviour"] = value;
            }
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Classe que representa os campos de HttpReceiveChannel.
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
            ///Nome
            ///</summary>
            public const string Name = "Name";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Direção do recurso.
            ///</summary>
            public const string Direction = "Direction";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///URI.
            ///</summary>
            public const string URI = "URI";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///UseTLS.
            ///</summary>
            public const string UseTLS = "UseTLS";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///CertificateFile.
            ///</summary>
            public const string CertificateFile = "CertificateFile";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Tipo de Endereço
            ///</summary>
            public const string AddressType = "AddressType";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Positive Answer Document.
            ///</summary>
            public const string PositiveAnswerDocument = "PositiveAnswerDocument";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Send Answer Documents.
            ///</summary>
            public const string SendAnswerDocuments = "SendAnswerDocuments";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Negative Answer Document.
            ///</summary>
            public const string NegativeAnswerDocument = "NegativeAnswerDocument";
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///ProxyBehaviour.
            ///</summary>
            public const string ProxyBehaviour = "ProxyBehaviour";
        }
        
        /// <summary>
        //<summary xml:lang="pt-BR">
        ///Enumeração que indentifica os tipos de proxy handling
        ///</summary>
        public enum ProxyHandling {
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///Nenhum processamento
            ///</summary>
            None = 0,
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///URI as NodePath of Repository nodes.
            ///</summary>
            UriAsNodePath = 1,
            
            /// <summary>
            //<summary xml:lang="pt-BR">
            ///URI as local address.
            ///</summary>
            UriAsLocalAddress = 2,
        }
    }
}
