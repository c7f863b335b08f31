/*
 * Protobuf-net response pairing a message with OperateRecord entries. The parameterless
 * constructor leaves both members null, and an empty list is received as null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class ResOperateRecord
    {
        [ProtoMember(1)]
        public string Message { get; set; }

        [ProtoMember(2)]
        public IList<OperateRecord> OperateRecords;

        public ResOperateRecord() { }

        public ResOperateRecord(string message, IList<OperateRecord> operateRecords)
        {
            Message = message;
            OperateRecords = operateRecords;
        }
    }
}
