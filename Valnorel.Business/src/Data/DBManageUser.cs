using System.Data;

namespace Valnorel.Data
{
    /// <summary>
    /// Admin accounts (ManageUser). They have no parent, so GetListPage pages as GetPage does.
    /// Readers close their connection when they are closed.
    /// </summary>
    public static class DBManageUser
    {
        private const string Table = "ManageUser";
        private const string Columns = "UserName, PassWord";

        public static IDataReader GetOne(int id)
        {
            return DBHelper.GetOne(Table, id);
        }

        /// <summary>
        /// The account with that UserName.
        /// </summary>
        public static IDataReader GetOne(string userName)
        {
            return DBHelper.ExecuteReader("SELECT * FROM " + Table + " WHERE UserName = @p0", userName);
        }

        /// <summary>
        /// Inserts a row and returns its new Id.
        /// </summary>
        public static int Create(string userName, string passWord)
        {
            return DBHelper.Create(Table, Columns, userName, passWord);
        }

        public static bool Update(int id, string userName, string passWord)
        {
            return DBHelper.Update(Table, id, Columns, userName, passWord);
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
