/*
 * Protobuf-net response pairing a message with a list of DepTable rows. Protobuf-net writes no
 * entries for an empty list, so a receiver can get DepList as null.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace Valnorel.Business
{
    [ProtoContract]
    public class ResDepList
    {
        [ProtoMember(1)]
        public string Message { get; set; }

        [ProtoMember(2)]
        public IList<DepTable> DepList;

        public ResDepList()
        { 
        }

        public ResDepList(string message,IList<DepTable> list)
        {
            Message = message;
            DepList = list;
        }
    }
}
