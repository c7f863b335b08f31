/*
 * Reads and writes the ClassRoom table by passing the table name and the column list kept here to
 * DBHelper. Create and Update bind their arguments in the order of Columns. Every reader opens its
 * own connection, and that connection stays open until the caller closes the reader.
 */
using System.Data;

namespace Valnorel.Data
{
    /// <summary>
    /// Classrooms; their parent is the department, by DepID.
    /// Readers close their connection when they are closed.
    /// </summary>
    public static class DBClassRoom
    {
        private const string Table = "ClassRoom";
        private const string Columns = "RoomName, DepID, Department";

        public static IDataReader GetOne(int id)
        {
            return DBHelper.GetOne(Table, id);
        }

        /// <summary>
        /// Inserts a row and returns its new Id.
        /// </summary>
        public static int Create(string roomName, int depID, string department)
        {
            return DBHelper.Create(Table, Columns, roomName, depID, department);
        }

        public static bool Update(int id, string roomName, int depID, string department)
        {
            return DBHelper.Update(Table, id, Columns, roomName, depID, department);
        }

        public static bool Delete(int id)
        {
            // Returns false when no row has that Id.
            return DBHelper.Delete(Table, id);
        }

        public static int GetCount()
        {
            return DBHelper.GetCount(Table);
        }

        public static IDataReader GetTopList(int count)
        {
            // Returns the rows with the lowest Ids, at most count of them.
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
            // pid becomes @p0, so LIMIT and OFFSET move to @p1 and @p2. Page 3 with a page size of
            // 10 skips 20 rows, and itemCount counts only the rooms of that DepID.
            return DBHelper.GetPage(Table, " WHERE DepID = @p0", pageNumber, pageSize, out itemCount, pid);
        }

        /// <summary>
        /// The rooms whose Department equals depName.
        /// </summary>
        public static IDataReader GetClassRoomByDepName(string depName)
        {
            // Matches on the Department text, not on DepID.
            return DBHelper.ExecuteReader("SELECT * FROM " + Table + " WHERE Department = @p0 ORDER BY Id", depName);
        }
    }
}
