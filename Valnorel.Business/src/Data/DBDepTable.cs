using System.Data;

namespace Valnorel.Data
{
    /// <summary>
    /// Departments. They have no parent, so GetListPage pages as GetPage does.
    /// Readers close their connection when they are closed.
    /// </summary>
    public static class DBDepTable
    {
        private const string Table = "DepTable";
        private const string Columns = "Department";

        public static IDataReader GetOne(int id)
        {
            return DBHelper.GetOne(Table, id);
        }

        /// <summary>
        /// Inserts a row and returns its new Id.
        /// </summary>
        public static int Create(string department)
        {
            return DBHelper.Create(Table, Columns, department);
        }

        public static bool Update(int id, string department)
        {
            return DBHelper.Update(Table, id, Columns, department);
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
            return GetPage(pageNumber, pageSize, out itemCount);
        }
    }
}
