/*
 * Reads and writes the OperateRecord table by passing DBHelper the table name and the column list
 * kept here. Create and Update take their values in the order of Columns. Paged reads can filter
 * on RoomID, and the date search filters on Department text and a DeleteDate range. Every reader
 * holds a connection until the caller closes it.
 */
using System;
using System.Data;

namespace Valnorel.Data
{
    /// <summary>
    /// Booking records; their parent is the room, by RoomID.
    /// Readers close their connection when they are closed.
    /// </summary>
    public static class DBOperateRecord
    {
        private const string Table = "OperateRecord";
        private const string Columns = "StartTime, EndTime, DateKey, RoomID, RoomName, Department, UserID, UserName, DeleteDate";

        public static IDataReader GetOne(int id)
        {
            return DBHelper.GetOne(Table, id);
        }

        /// <summary>
        /// Inserts a row and returns its new Id.
        /// </summary>
        public static int Create(int startTime, int endTime, int dateKey, int roomID, string roomName, string department, string userID, string userName, DateTime deleteDate)
        {
            // Nine values bind to @p0 to @p8 in this order. The new Id comes from RETURNING Id.
            return DBHelper.Create(Table, Columns, startTime, endTime, dateKey, roomID, roomName, department, userID, userName, deleteDate);
        }

        public static bool Update(int id, int startTime, int endTime, int dateKey, int roomID, string roomName, string department, string userID, string userName, DateTime deleteDate)
        {
            return DBHelper.Update(Table, id, Columns, startTime, endTime, dateKey, roomID, roomName, department, userID, userName, deleteDate);
        }

        public static bool Delete(int id)
        {
            return DBHelper.Delete(Table, id);
        }

        public static int GetCount()
        {
            return DBHelper.GetCount(Table);
        }

        public static IDataReader GetTopList(int count)
        {
            return DBHelper.GetTopList(Table, count);
        }

        public static IDataReader GetAll()
        {
            return DBHelper.GetAll(Table);
        }

        public static IDataReader GetPage(int pageNumber, int pageSize, out int itemCount)
        {
            return DBHelper.GetPage(Table, "", pageNumber, pageSize, out itemCount);
        }

        public static IDataReader GetListPage(int pageNumber, int pageSize, int pid, out int itemCount)
        {
            // The filter uses @p0 for pid, so paging uses @p1 and @p2. pageNumber starts at 1, and
            // page 1 has OFFSET 0.
            return DBHelper.GetPage(Table, " WHERE RoomID = @p0", pageNumber, pageSize, out itemCount, pid);
        }

        /// <summary>
        /// The department's records whose DeleteDate lies between startDate and endDate inclusive.
        /// </summary>
        public static IDataReader GetRecordByDateAndDep(string department, DateTime startDate, DateTime endDate)
        {
            // BETWEEN keeps both ends, so an endDate at midnight leaves out records deleted later
            // that same day.
            return DBHelper.ExecuteReader("SELECT * FROM " + Table + " WHERE Department = @p0 AND DeleteDate BETWEEN @p1 AND @p2 ORDER BY Id", department, startDate, endDate);
        }
    }
}
