/*
 * Protobuf-net request carrying a date range and a department as public fields. With the
 * parameterless constructor, both dates stay at DateTime.MinValue and Department stays null until
 * set.
 */
using System;
using ProtoBuf;
namespace Valnorel.Business
{
    [ProtoContract]
    public class ReqOperateRecord
    {
        [ProtoMember(1)]
        public DateTime StartDate;

        [ProtoMember(2)]
        public DateTime EndDate;

        [ProtoMember(3)]
        public string Department;

        public ReqOperateRecord() { }

        public ReqOperateRecord(DateTime startDate,DateTime endDate,string department)
        {
            StartDate = startDate;
            EndDate = endDate;
            Department = department;
        }
    }
}
