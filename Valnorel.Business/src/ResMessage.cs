/*
 * Protobuf-net response holding one message string in a public field. The string stays null when
 * the parameterless constructor is used.
 */
using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class ResMessage
    {
        [ProtoMember(1)]
        public string Message;

        public ResMessage()
        { 
        }

        public ResMessage(string message)
        {
            Message = message;
        }        
    }
}
