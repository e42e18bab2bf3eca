/*
 * An empty request message that carries no fields, only the request type itself.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [DataContract]
  [ProtoContract(Name = "GetLastDocumentsInfoRequestContract", UseProtoMembersOnly = true)]
  public class GetLastDocumentsInfoRequestContract
  {
  }
}
