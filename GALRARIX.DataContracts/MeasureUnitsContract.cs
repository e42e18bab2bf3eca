/*
 * Carries a list of goods measure units with an error code and description, using the same
 * three-member layout and serialization attributes as the banks contract.
 */
namespace GALRARIX.DataContracts {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using ProtoBuf;
    using System.Diagnostics;

    /// <summary>
    /// Класс транспортного слоя для объекта "единицы измерения товаров"
    /// </summary>    
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "MeasureUnitsContract")]
    [DataContract(Name = "MeasureUnitsContract", Namespace = "http://ledgerbook.example")]
    public class MeasureUnitsContract {

        /// <summary>
        /// Backing fields are hidden from the debugger, so only the properties show in watch
        /// windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int errorCode;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string errorDescription;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<MeasureUnitInfo> items;
        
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
        /// Protobuf-net serializes only members marked ProtoMember here, so a new property needs
        /// its own unused tag to travel.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "Items", Order = 3)]
        public List<MeasureUnitInfo> Items {
            get => this.items;
            set => this.items = value;
        }

        /// <summary>
        /// Items starts null, not empty, so callers must check it before iterating.
        /// </summary>
        public MeasureUnitsContract() {
        }
    }
}
