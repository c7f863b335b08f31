/*
 * Converts OperateRecord objects to and from DBOperateRecord calls. One-row reads go through
 * PopulateFromReader, multi-row reads through LoadListFromReader, and Save picks insert or update
 * by Id. Each record carries a room, a department, a user, integer StartTime, EndTime and DateKey
 * values, and a DeleteDate. GetRecordByDateAndDep adds a read filtered by department and a date
 * range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Valnorel.Data;

using ProtoBuf;

namespace Valnorel.Business
{
	public class DoOperateRecord
	{
        /// <summary>
        /// Disposing the reader through using closes it once the single row has been read.
        /// </summary>
        private static OperateRecord GetOperateRecord(int id)
        {
            using (IDataReader reader = DBOperateRecord.GetOne(id))
            {
                return PopulateFromReader(reader);
            }
        }

        /// <summary>
        /// Reads only the first row. With no row it returns a new OperateRecord carrying its
        /// constructor defaults rather than null.
        /// </summary>
        private static OperateRecord PopulateFromReader(IDataReader reader)
        {
            OperateRecord operateRecord = new OperateRecord();
            if (reader.Read())
            {
                operateRecord.Id = Convert.ToInt32(reader["Id"]);
                operateRecord.StartTime = Convert.ToInt32(reader["StartTime"]);
                operateRecord.EndTime = Convert.ToInt32(reader["EndTime"]);
                operateRecord.DateKey = Convert.ToInt32(reader["DateKey"]);
                operateRecord.RoomID = Convert.ToInt32(reader["RoomID"]);
                operateRecord.RoomName = reader["RoomName"].ToString();
                operateRecord.Department = reader["Department"].ToString();
                operateRecord.UserID = reader["UserID"].ToString();
                operateRecord.UserName = reader["UserName"].ToString();
                // Convert.ToDateTime throws on DBNull, so a row whose DeleteDate is null cannot be
                // loaded here or in LoadListFromReader.
                operateRecord.DeleteDate = Convert.ToDateTime(reader["DeleteDate"]);
            }
            return operateRecord;
        }

        /// <summary>
        /// Passes every field except Id to DBOperateRecord.Create and stores the returned key in
        /// Id. A key of 0 or less is reported as failure, and the record is then inserted again on
        /// the next Save.
        /// </summary>
        private static bool Create(OperateRecord operateRecord)
        {
            int newId = 0;

            newId = DBOperateRecord.Create(operateRecord.StartTime, operateRecord.EndTime, operateRecord.DateKey, operateRecord.RoomID, operateRecord.RoomName, operateRecord.Department, operateRecord.UserID, operateRecord.UserName,operateRecord.DeleteDate);

            operateRecord.Id = newId;

            return (newId > 0);
        }

        private static bool Update(OperateRecord operateRecord)
        {
            return DBOperateRecord.Update(operateRecord.Id, operateRecord.StartTime, operateRecord.EndTime, operateRecord.DateKey, operateRecord.RoomID, operateRecord.RoomName, operateRecord.Department,  operateRecord.UserID, operateRecord.UserName,operateRecord.DeleteDate);
        }

        public static bool Save(OperateRecord operateRecord)
        {
            // Any Id above 0 is treated as an existing row, and anything else, such as 0, as a new
            // one.
            if (operateRecord.Id > 0)
            {
                return Update(operateRecord);
            }
            else
            {
                return Create(operateRecord);
            }
        }

        public static bool Delete(int id)
        {
            return DBOperateRecord.Delete(id);
        }

        public static int GetCount()
        {
            return DBOperateRecord.GetCount();
        }

        /// <summary>
        /// Builds one OperateRecord per row with the same column mapping as PopulateFromReader. The
        /// finally block closes the reader even when a conversion throws. An empty result gives an
        /// empty list, never null.
        /// </summary>
        private static IList<OperateRecord> LoadListFromReader(IDataReader reader)
        {
            IList<OperateRecord> tmpList = new List<OperateRecord>();
            try
            {
                while (reader.Read())
                {
                    OperateRecord tmp = new OperateRecord();
                    tmp.Id = Convert.ToInt32(reader["Id"]);
                    tmp.StartTime = Convert.ToInt32(reader["StartTime"]);
                    tmp.EndTime = Convert.ToInt32(reader["EndTime"]);
                    tmp.DateKey = Convert.ToInt32(reader["DateKey"]);
                    tmp.RoomID = Convert.ToInt32(reader["RoomID"]);
                    tmp.RoomName = reader["RoomName"].ToString();
                    tmp.Department = reader["Department"].ToString();
                    tmp.UserID = reader["UserID"].ToString();
                    tmp.UserName = reader["UserName"].ToString();
                    tmp.DeleteDate = Convert.ToDateTime(reader["DeleteDate"]);

                    tmpList.Add(tmp);
                }
            }
            finally
            {
                reader.Close();
            }
            return tmpList;
        }

        public static IList<OperateRecord> GetTopList(int id)
        {
            IDataReader reader = DBOperateRecord.GetTopList(id);
            return LoadListFromReader(reader);
        }
        
        /// <summary>
        /// The department and both dates go straight to DBOperateRecord.GetRecordByDateAndDep,
        /// which decides how the range bounds are compared.
        /// </summary>
        public static IList<OperateRecord> GetRecordByDateAndDep(string department, DateTime startDate, DateTime endDate)
        {
        	IDataReader reader = DBOperateRecord.GetRecordByDateAndDep(department, startDate, endDate);
            return LoadListFromReader(reader);
        }
        
        public static IList<OperateRecord> GetAll()
        {
            IDataReader reader = DBOperateRecord.GetAll();
            return LoadListFromReader(reader);
        }

        public static IList<OperateRecord> GetPage(int pageNumber, int pageSize, out int itemCount)
        {
            itemCount = 1;
            IDataReader reader = DBOperateRecord.GetPage(pageNumber, pageSize, out itemCount);

            return LoadListFromReader(reader);
        }

        /// <summary>
        /// Works like GetPage but passes pid through as an extra argument. itemCount comes back
        /// from the data layer's out value.
        /// </summary>
        public static IList<OperateRecord> GetListPage(int pageNumber, int pageSize, int pid, out int itemCount)
        {
            itemCount = 1;
            IDataReader reader = DBOperateRecord.GetListPage(pageNumber, pageSize, pid, out itemCount);

            return LoadListFromReader(reader);
        }
    }
}
