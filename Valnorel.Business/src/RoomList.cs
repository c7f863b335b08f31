/*
 * Protobuf-net wrapper around a ClassRoom list, with no message. An empty or unset list arrives as
 * null after deserialization.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class RoomList
    {
        [ProtoMember(1)]
        public IList<ClassRoom> ClassRooms;

        public RoomList() 
        { 
        }

        public RoomList(IList<ClassRoom> rooms)
        {
            ClassRooms = rooms;
        }
    }
}
