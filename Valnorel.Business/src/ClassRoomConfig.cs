/*
 * Holds one room's configuration as a protobuf-net contract. Each property wraps a private field.
 * The ProtoMember numbers 1 to 6 are the wire tags, so renumbering them breaks data that has
 * already been serialized.
 */
using System;
using Valnorel.Data;

using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class ClassRoomConfig
    {
        /// <summary>
        /// Integer fields start at -1 rather than 0. IsRequired on their members makes protobuf-net
        /// write them even when they still hold that value.
        /// </summary>
        private int id = -1;
        private int daySpan = -1;
        private int stopTime = -1;
        private int roomID = -1;
        private string roomName = string.Empty;
        /// <summary>
        /// Set from the UTC clock when the object is built, unless a caller or deserialization
        /// overwrites it.
        /// </summary>
        private DateTime modifyDate = System.DateTime.UtcNow;

        public ClassRoomConfig()
        {
        }

        [ProtoMember(1, IsRequired = true)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        [ProtoMember(2, IsRequired = true)]
        public int DaySpan
        {
            get { return daySpan; }
            set { daySpan = value; }
        }

        [ProtoMember(3, IsRequired = true)]
        public int StopTime
        {
            get { return stopTime; }
            set { stopTime = value; }
        }

        [ProtoMember(4, IsRequired = true)]
        public int RoomID
        {
            get { return roomID; }
            set { roomID = value; }
        }

        [ProtoMember(5)]
        public string RoomName
        {
            get { return roomName; }
            set { roomName = value; }
        }

        [ProtoMember(6)]
        public DateTime ModifyDate
        {
            get { return modifyDate; }
            set { modifyDate = value; }
        }
    }
}
