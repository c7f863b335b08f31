/*
 * Holds a user, room and department with integer DateKey, StartTime and EndTime values, free-text
 * Comments and an UpdateTime, as a protobuf-net contract. Its ProtoMember numbers 1 to 11 are the
 * wire tags, so they must stay fixed for data already serialized.
 */
using System;

using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class Operate
    {
        /// <summary>
        /// Integer fields start at -1 and are all marked IsRequired, so protobuf-net writes them
        /// even when they are unset. String fields start empty rather than null.
        /// </summary>
        private int id = -1;
        private int dateKey = -1;
        private string userID = string.Empty;
        private string userName = string.Empty;
        private string comments = string.Empty;
        private int startTime = -1;
        private int endTime = -1;
        private string department = string.Empty;
        private int roomID = -1;
        private string roomName = string.Empty;
        /// <summary>
        /// Taken from the UTC clock at construction, so an object never assigned an UpdateTime
        /// still carries the moment it was created.
        /// </summary>
        private DateTime updateTime = System.DateTime.UtcNow;

        public Operate()
        {
        }

        [ProtoMember(1, IsRequired = true)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        [ProtoMember(2, IsRequired = true)]
        public int DateKey
        {
            get { return dateKey; }
            set { dateKey = value; }
        }

        [ProtoMember(3)]
        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        [ProtoMember(4)]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        [ProtoMember(5)]
        public string Comments
        {
            get { return comments; }
            set { comments = value; }
        }

        [ProtoMember(6, IsRequired = true)]
        public int StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        [ProtoMember(7, IsRequired = true)]
        public int EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        [ProtoMember(8)]
        public string Department
        {
            get { return department; }
            set { department = value; }
        }

        [ProtoMember(9, IsRequired = true)]
        public int RoomID
        {
            get { return roomID; }
            set { roomID = value; }
        }

        [ProtoMember(10)]
        public string RoomName
        {
            get { return roomName; }
            set { roomName = value; }
        }

        [ProtoMember(11)]
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }
    }
}
