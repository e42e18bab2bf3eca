/*
 * Carries the result of a request for all bank statements as an error code, an error description
 * and an integer request status, with no statement data itself. Its serialization attributes
 * mirror the banks contract, using tags and orders 1 to 3 under the same data contract namespace.
 */
namespace GALRARIX.DataContracts {
    using System;
    using System.Runtime.Serialization;
    using ProtoBuf;
    using System.Diagnostics;

    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetAllBankStatementContract")]
    [DataContract(Name = "GetAllBankStatementContract", Namespace = "http://ledgerbook.example")]
    public class GetAllBankStatementContract {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int errorCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string errorDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int requestStatus;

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
        /// RequestStatus is a bare int with no enum or validation here, so any value passes through
        /// unchanged, and it defaults to zero.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "RequestStatus", Order = 3)]
        public int RequestStatus {
            get => this.requestStatus;
            set => this.requestStatus = value;
        }

        public GetAllBankStatementContract() {
        }
    }
}
