/*
 * Protobuf-net response pairing a message with Operate rows. The one-argument constructor leaves
 * OperateList null, and an empty list also reaches the receiver as null.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace Valnorel.Business
{
    [ProtoContract]
    public class ResOperateList
    {
        [ProtoMember(1)]
        public string Message { get; set; }
        [ProtoMember(2)]
        public IList<Operate> OperateList;

        public ResOperateList()
        { 
        }

        public ResOperateList(string message)
        {
            Message = message;
        }

        public ResOperateList(string message,IList<Operate> operateList)
        {
            Message = message;
            OperateList = operateList;
        }
    }
}
