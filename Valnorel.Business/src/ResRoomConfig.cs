/*
 * Protobuf-net response pairing a message with one ClassRoomConfig. When that config comes from
 * DoClassRoomConfig.GetClassRoomConfigByRoomID, its RoomName holds the formatted stop time. The
 * one-argument constructor leaves ClassRoomConfig null.
 */
using ProtoBuf;
namespace Valnorel.Business
{
    [ProtoContract]
    public class ResRoomConfig
    {
        [ProtoMember(1)]
        public string Message { get; set; }
        [ProtoMember(2)]
        public ClassRoomConfig ClassRoomConfig;

        public ResRoomConfig() { }

        public ResRoomConfig(string message)
        {
            Message = message;
        }

        public ResRoomConfig(string message,ClassRoomConfig roomConfig)
        {
            Message = message;
            this.ClassRoomConfig = roomConfig;
        }
    }
}
