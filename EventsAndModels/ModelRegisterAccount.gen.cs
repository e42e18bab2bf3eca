/*
 * protobuf-net message with request and response headers at tags 1 and 2, followed by account data
 * at tags 3 to 11: strings, LegalType, TaxetionSystem, two flags and AccessToken.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelRegisterAccount
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    /// <summary>
    /// The field order here does not matter on the wire; the ProtoMember numbers do, so changing
    /// any of them breaks reading data written with the old numbers.
    /// </summary>
    [ProtoMember(3)]
    public string UserName;
    [ProtoMember(4)]
    public string Email;
    [ProtoMember(5)]
    public string Password;
    [ProtoMember(6)]
    public string Phone;
    [ProtoMember(7)]
    public GALRARIX.DataContracts.LegalType LegalType;
    [ProtoMember(8)]
    public GALRARIX.DataContracts.TaxetionSystem TaxetionSystem;
    [ProtoMember(9)]
    public bool IsENVD;
    [ProtoMember(10)]
    public bool ProfessionalEdition;
    [ProtoMember(11)]
    public string AccessToken;
  }
}
