/*
 * protobuf-net message with request and response headers at tags 1 and 2, a NewKayakoAttachment at
 * 3 and AttachmentId at 4.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelCreateKayakoAttachment
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public NewKayakoAttachment Attachment;
    [ProtoMember(4)]
    public int AttachmentId;
  }
}
