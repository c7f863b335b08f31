/*
 * Protobuf-net message carrying a text message plus an optional department and user name. Each
 * constructor fills a longer prefix of those three. Properties left out stay null and are not
 * written, so the receiver sees null too.
 */
using ProtoBuf;

namespace Valnorel.Business
{
    [ProtoContract]
    public class LoginResult
    {
        [ProtoMember(1)]
        public string Message{get;set;}

        [ProtoMember(2)]
        public string Department { get; set;}
        [ProtoMember(3)]
        public string UserName { get; set; }

        public LoginResult()
        { 
        }

        public LoginResult(string message)
        {
            Message = message;
        }


        public LoginResult(string message,string department)
        {
            Message = message;
            Department = department;
        }

        public LoginResult(string message,string department,string userName)
        {
            Message = message;
            Department = department;
            UserName = userName;
        }
    }
}
