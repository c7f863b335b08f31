using System;
using System.Data;

namespace Valnorel.Data
{
    /// <summary>
    /// Bookings; their parent is the room, by RoomID. DateKey is yyyyMMdd.
    /// Readers close their connection when they are closed.
    /// </summary>
    public static class DBOperate
    {
        private const string Table = "Operate";
        private const string Columns = "DateKey, UserID, UserName, Comments, StartTime, EndTime, Department, RoomID, RoomName, UpdateTime";

        public static IDataReader GetOne(int id)
        {
            return DBHelper.GetOne(Table, id);
        }

        /// <summary>
        /// Inserts a row and returns its new Id.
        /// </summary>
        public static int Create(int dateKey, string userID, string userName, string comments, int startTime, int endTime, string department, int roomID, string roomName, DateTime updateTime)
        {
            return DBHelper.Create(Table, Columns, dateKey, userID, userName, comments, startTime, endTime, department, roomID, roomName, updateTime);
        }

        public static bool Update(int id, int dateKey, string userID, string userName, string comments, int startTime, int endTime, string department, int roomID, string roomName, DateTime updateTime)
        {
            return DBHelper.Update(Table, id, Columns, dateKey, userID, userName, comments, startTime, endTime, department, roomID, roomName, updateTime);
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
            return DBHelper.GetPage(Table, " WHERE RoomID = @p0", pageNumber, pageSize, out itemCount, pid);
        }

        /// <summary>
        /// That room's bookings on that day, by StartTime.
        /// </summary>
        public static IDataReader GetListByRoomAndDate(int dateKey, int roomID)
        {
            return DBHelper.ExecuteReader("SELECT * FROM " + Table + " WHERE DateKey = @p0 AND RoomID = @p1 ORDER BY StartTime", dateKey, roomID);
        }

        /// <summary>
        /// That room's bookings from startDate to endDate inclusive, by DateKey and then StartTime.
        /// </summary>
        public static IDataReader GetListByRoomAndDateSpan(int startDate, int endDate, int roomID)
        {
            return DBHelper.ExecuteReader("SELECT * FROM " + Table + " WHERE DateKey BETWEEN @p0 AND @p1 AND RoomID = @p2 ORDER BY DateKey, StartTime", startDate, endDate, roomID);
        }
    }
}
