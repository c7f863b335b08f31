/*
 * Reads and writes the Users table through DBHelper, using the table name and the twelve-column
 * list kept here. Create and Update bind their values in column order. Paged reads filter on
 * DepID. The other lookups filter on the Department text or on UserID, and GetNewListByDep also
 * keeps only users not yet enabled. Every reader keeps its connection open until the caller closes
 * it.
 */
using System;
using System.Data;

namespace Valnorel.Data
{
    /// <summary>
    /// Staff users; their parent is the department, by DepID.
    /// Readers close their connection when they are closed.
    /// </summary>
    public static class DBUsers
    {
        private const string Table = "Users";
        private const string Columns = "UserID, Name, Password, Declaring, Status, IsMale, UserLevel, Enabled, RegisterTime, LastLoginTime, DepID, Department";

        public static IDataReader GetOne(int id)
        {
            return DBHelper.GetOne(Table, id);
        }

        /// <summary>
        /// Inserts a row and returns its new Id.
        /// </summary>
        public static int Create(string userID, string name, string password, string declaring, int status, bool isMale, int userLevel, bool enabled, DateTime registerTime, DateTime lastLoginTime, int depID, string department)
        {
            // Each value is bound as a parameter, including the bool and DateTime ones, so nothing
            // here is written into the SQL text.
            return DBHelper.Create(Table, Columns, userID, name, password, declaring, status, isMale, userLevel, enabled, registerTime, lastLoginTime, depID, department);
        }

        public static bool Update(int id, string userID, string name, string password, string declaring, int status, bool isMale, int userLevel, bool enabled, DateTime registerTime, DateTime lastLoginTime, int depID, string department)
        {
            return DBHelper.Update(Table, id, Columns, userID, name, password, declaring, status, isMale, userLevel, enabled, registerTime, lastLoginTime, depID, department);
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
            // itemCount counts only users whose DepID equals pid, not the whole table.
            return DBHelper.GetPage(Table, " WHERE DepID = @p0", pageNumber, pageSize, out itemCount, pid);
        }

        /// <summary>
        /// The department's users.
        /// </summary>
        public static IDataReader GetListByDep(string department)
        {
            // Filters on the Department text, so users with a matching DepID but a different
            // Department string are not returned.
            return DBHelper.ExecuteReader("SELECT * FROM " + Table + " WHERE Department = @p0 ORDER BY Id", department);
        }

        /// <summary>
        /// The department's users that are not yet Enabled, newest RegisterTime first.
        /// </summary>
        public static IDataReader GetNewListByDep(string department)
        {
            // NOT Enabled keeps only rows where Enabled is false. In SQL a null Enabled makes the
            // test unknown, so those rows are left out too.
            return DBHelper.ExecuteReader("SELECT * FROM " + Table + " WHERE Department = @p0 AND NOT Enabled ORDER BY RegisterTime DESC", department);
        }

        /// <summary>
        /// The user with that UserID.
        /// </summary>
        public static IDataReader GetOneByUserID(string userID)
        {
            // Matches on the UserID text, not on the numeric Id. The reader is empty when no user
            // has that UserID.
            return DBHelper.ExecuteReader("SELECT * FROM " + Table + " WHERE UserID = @p0", userID);
        }
    }
}
