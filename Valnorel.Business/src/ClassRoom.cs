/*
 * Protobuf-net contract for a classroom, holding its id, its name, and the id and name of its
 * department. Integer ids start at -1 and strings start empty, so a field that was never set can
 * be told apart from 0.
 */
using System;
using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class ClassRoom
    {
        private int id = -1;
        /// <summary>
        /// IsRequired makes protobuf-net write the id even when it is 0, so the receiver gets the 0
        /// instead of keeping its -1 starting value.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string roomName = String.Empty;
        [ProtoMember(2)]
        public string RoomName
        {
            get { return roomName; }
            set { roomName = value; }
        }

        private int depID = -1;
        [ProtoMember(3, IsRequired = true)]
        public int DepID
        {
            get { return depID; }
            set { depID = value; }
        }

        private string department = String.Empty;
        [ProtoMember(4)]
        public string Department
        {
            get { return department; }
            set { department = value; }
        }
    }
}
