/*
 * Holds one staff user as a protobuf-net contract whose properties each read and write a backing
 * field. A new instance or a deserialized one starts from the field initializers below, and the
 * wire then overwrites only the members it carries. The four int members are marked IsRequired so
 * their values are always written.
 */
using System;

using ProtoBuf;

namespace Valnorel.Business
{
    /// <summary>
    /// Staff user serialized with protobuf-net. Keys 1 to 13 identify the fields on the wire and
    /// must stay fixed for data already written. -1 and empty strings mark values not set yet.
    /// </summary>
    [ProtoContract]
    public class Users
    {
        /// <summary>
        /// -1 marks an unsaved user or an unset status, level or department. Because it is not
        /// zero, it is written even without IsRequired.
        /// </summary>
        private int id = -1;
        private string userID = string.Empty;
        private string name = string.Empty;
        private string password = string.Empty;
        private string declaring = string.Empty;
        private int status = -1;
        private bool isMale = false;
        private int userLevel = -1;
        private bool enabled = false;
        /// <summary>
        /// Each instance takes the current UTC time when it is constructed, so two new users can
        /// differ in these values.
        /// </summary>
        private DateTime registerTime = System.DateTime.UtcNow;
        private DateTime lastLoginTime = System.DateTime.UtcNow;
        private int depID = -1;
        private string department = string.Empty;

        public Users()
        {
        }

        /// <summary>
        /// IsRequired makes protobuf-net write 0 as well. Without it, an Id of 0 would be skipped
        /// as the default, and reading it back would restore the -1 from the initializer.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        [ProtoMember(2)]
        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        [ProtoMember(3)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [ProtoMember(4)]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        [ProtoMember(5)]
        public string Declaring
        {
            get { return declaring; }
            set { declaring = value; }
        }

        /// <summary>
        /// For the same reason, a Status of 0 survives a round trip instead of coming back as -1.
        /// </summary>
        [ProtoMember(6, IsRequired = true)]
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        [ProtoMember(7)]
        public bool IsMale
        {
            get { return isMale; }
            set { isMale = value; }
        }

        [ProtoMember(8, IsRequired = true)]
        public int UserLevel
        {
            get { return userLevel; }
            set { userLevel = value; }
        }

        [ProtoMember(9)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        [ProtoMember(10)]
        public DateTime RegisterTime
        {
            get { return registerTime; }
            set { registerTime = value; }
        }

        [ProtoMember(11)]
        public DateTime LastLoginTime
        {
            get { return lastLoginTime; }
            set { lastLoginTime = value; }
        }

        [ProtoMember(12, IsRequired = true)]
        public int DepID
        {
            get { return depID; }
            set { depID = value; }
        }

        [ProtoMember(13)]
        public string Department
        {
            get { return department; }
            set { department = value; }
        }
    }
}
