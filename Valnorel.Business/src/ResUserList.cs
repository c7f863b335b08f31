/*
 * Protobuf-net response pairing a message with a list of Users. Each constructor fills a prefix of
 * the two members. A UserList left null, or sent empty, arrives as null on the receiving side.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class ResUserList
    {
        [ProtoMember(1)]
        public string Message { get; set; }

        [ProtoMember(2)]       
        public IList<Users> UserList;

        public ResUserList()
        {
        }


        public ResUserList(string message)
        {
            Message = message;
        }

        public ResUserList(string message, IList<Users> userList)
        {
            Message = message;
            UserList = userList;
        }
    }
}
