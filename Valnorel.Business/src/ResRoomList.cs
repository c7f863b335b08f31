/*
 * Protobuf-net response pairing a message with ClassRoom entries. The one-argument constructor
 * leaves ClassRooms null. Protobuf-net sends nothing for an empty list, so receivers can see null
 * as well as an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace Valnorel.Business
{
    [ProtoContract]
    public class ResRoomList
    {
        [ProtoMember(1)]
        public string Message { get; set; }

        [ProtoMember(2)]
        public IList<ClassRoom> ClassRooms;

        public ResRoomList()
        { 
        }

        public ResRoomList(string message)
        {
            Message = message;
        }

        public ResRoomList(string message, IList<ClassRoom> rooms)
        {
            Message = message;
            ClassRooms = rooms;
        }
    }
}
