/*
 * Carries the inputs of a projects list request: an offset, a count per page, a text filter and a
 * hash, none of them checked here.
 */
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
/// <summary>
/// The bare DataContract takes the default contract name and namespace, unlike the response
/// contracts that set them, and the class lacks the Serializable attribute.
/// </summary>
[ProtoContract (UseProtoMembersOnly=true, Name="GetProjectsListRequestContract")]
[DataContract]
public class GetProjectsListRequestContract {

    [ProtoMember(1)]
    [DataMember(Name = "RecOffset", Order = 1)]
    public int RecOffset {
        get ;
        set ;
    }

    [ProtoMember(2)]
    [DataMember(Name = "RecOnPage", Order = 2)]
    public int RecOnPage {
        get;
        set;
    }
    
    [ProtoMember(3)]
    [DataMember(Name = "TextFilter", Order = 3)]
    public string TextFilter {
        get;
        set;
    }
    
    [ProtoMember(4)]
    [DataMember(Name = "Hash", Order = 4)]
    public string Hash {
        get;
        set ;
    }
}
}
