/*
 * Protobuf-net contract for one operation record. It holds start and end time integers, a date
 * key, the room id and name, the department, the user id and name, and a DeleteDate timestamp. All
 * five integer members are IsRequired, so a 0 is still sent instead of leaving the receiver at its
 * -1 starting value. String members start empty. A null string is not written, so it arrives as an
 * empty string.
 */
using System;
using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class OperateRecord
    {
        private int id = -1;
        [ProtoMember(1, IsRequired = true)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private int startTime = -1;
        [ProtoMember(2, IsRequired = true)]
        public int StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        private int endTime = -1;
        [ProtoMember(3, IsRequired = true)]
        public int EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        private int dateKey = -1;
        [ProtoMember(4, IsRequired = true)]
        public int DateKey
        {
            get { return dateKey; }
            set { dateKey = value; }
        }
        private int roomID = -1;
        [ProtoMember(5, IsRequired = true)]
        public int RoomID
        {
            get { return roomID; }
            set { roomID = value; }
        }

        private string roomName = String.Empty;
        [ProtoMember(6)]
        public string RoomName
        {
            get { return roomName; }
            set { roomName = value; }
        }

        private string department = String.Empty;
        [ProtoMember(7)]
        public string Department
        {
            get { return department; }
            set { department = value; }
        }

        private String userID = String.Empty;
        [ProtoMember(8)]
        public String UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        private String userName = String.Empty;
        [ProtoMember(9)]
        public String UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// Starts at the construction time in UTC, so a record whose DeleteDate is never assigned
        /// carries the moment the object was created.
        /// </summary>
        private DateTime deleteDate = DateTime.UtcNow;
        [ProtoMember(10)]
        public DateTime DeleteDate
        {
            get { return deleteDate; }
            set { deleteDate = value; }
        }

    }
}
