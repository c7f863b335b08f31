/*
 * Reads and writes the ClassRoomConfig table through DBHelper, using the table name and the column
 * list kept here. Values are bound in the order of Columns. Every reader keeps its connection open
 * until the caller closes it.
 */
using System;
using System.Data;

namespace Valnorel.Data
{
    /// <summary>
    /// Room settings; their parent is the room, by RoomID.
    /// Readers close their connection when they are closed.
    /// </summary>
    public static class DBClassRoomConfig
    {
        private const string Table = "ClassRoomConfig";
        private const string Columns = "DaySpan, StopTime, RoomID, RoomName, ModifyDate";

        public static IDataReader GetOne(int id)
        {
            return DBHelper.GetOne(Table, id);
        }

        /// <summary>
        /// Inserts a row and returns its new Id.
        /// </summary>
        public static int Create(int daySpan, int stopTime, int roomID, string roomName, DateTime modifyDate)
        {
            return DBHelper.Create(Table, Columns, daySpan, stopTime, roomID, roomName, modifyDate);
        }

        public static bool Update(int id, int daySpan, int stopTime, int roomID, string roomName, DateTime modifyDate)
        {
            return DBHelper.Update(Table, id, Columns, daySpan, stopTime, roomID, roomName, modifyDate);
        }

        public static bool Delete(int id)
        {
            // Returns true only when a row with that Id was deleted.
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
            // RoomID is @p0, and itemCount counts only that room's settings. Page 2 with a page
            // size of 5 uses OFFSET 5.
            return DBHelper.GetPage(Table, " WHERE RoomID = @p0", pageNumber, pageSize, out itemCount, pid);
        }

        /// <summary>
        /// The setting of that room.
        /// </summary>
        public static IDataReader GetOneByRoomID(int roomID)
        {
            // The reader is empty when the room has no setting. When a room has several, the
            // lowest Id comes first.
            return DBHelper.ExecuteReader("SELECT * FROM " + Table + " WHERE RoomID = @p0 ORDER BY Id", roomID);
        }
    }
}
