/*
 * Carries a list of banks together with an error code and description across a service boundary,
 * and can be serialized by protobuf-net, DataContractSerializer and binary formatting. Each public
 * property only reads and writes its hidden backing field, and the ProtoMember tags match the
 * DataMember orders 1 to 3.
 */
namespace GALRARIX.DataContracts {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using ProtoBuf;
    using System.Diagnostics;


    /// <summary>
    /// Класс транспортного слоя для объекта "банки"
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "BanksContract")]
    [DataContract(Name = "BanksContract", Namespace = "http://ledgerbook.example")]
    public class BanksContract {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int errorCode;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string errorDescription;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<BankInfo> items;
        
        /// <summary>
        /// Код ошибки
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode {
            get => this.errorCode;
            set => this.errorCode = value;
        }
        
        /// <summary>
        /// Описание ошибки
        /// </summary>
        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription {
            get => this.errorDescription;
            set => this.errorDescription = value;
        }
        
        /// <summary>
        /// Tag 3 and order 3 are part of the wire format, so renumbering any member breaks reading
        /// data written with the old numbers.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "Items", Order = 3)]
        public List<BankInfo> Items {
            get => this.items;
            set => this.items = value;
        }

        /// <summary>
        /// Leaves Items null and ErrorCode zero.
        /// </summary>
        public BanksContract() {
        }

    }
}
