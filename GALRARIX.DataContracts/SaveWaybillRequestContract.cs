/*
 * Wraps a single WaybillInfo as the body of a save request.
 */
namespace GALRARIX.DataContracts
{
    using System.Runtime.Serialization;
    using ProtoBuf;

    /// <summary>
    /// With no Name or Namespace given, the data-contract serializer takes its defaults from the
    /// class name and CLR namespace.
    /// </summary>
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = "SaveWaybillRequestContract")]
    public class SaveWaybillRequestContract
    {
        [DataMember]
        [ProtoMember(1)]
        public WaybillInfo WaybillInfo { get; set; }
    }
}
