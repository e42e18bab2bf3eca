using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
[ProtoContract (UseProtoMembersOnly=true, Name="GetProjectsListRequestContract")]
[DataContract]
public class GetProjectsListRequestContract {

    public int RecOffset {
        get ;
        set ;
    }

    public int RecOnPage {
        get;
        set;
    }
    
    public string TextFilter {
        get;
        set;
    }
    
    public string Hash {
        get;
        set ;
    }
}
}
