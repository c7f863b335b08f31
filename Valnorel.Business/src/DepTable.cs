/*
 * Protobuf-net contract for a department row, holding an id and a name. DoDepTable fills it from
 * the database and ResDepList carries lists of it. The id stays -1 until a row or a message sets
 * it.
 */
using System;
using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class DepTable
    {
        private int id = -1;
        [ProtoMember(1, IsRequired = true)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string department = String.Empty;
        [ProtoMember(2)]
        public string Department
        {
            get { return department; }
            set { department = value; }
        }

    }
}
