/*
 * Maps department rows from DBDepTable onto DepTable objects and passes saves, deletes and counts
 * back to it. Single-row reads take only the first row inside a using block. List reads go through
 * LoadListFromReader, which closes the reader in finally. Save updates when Id is above 0;
 * otherwise it inserts and stores the new key in Id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Valnorel.Data;

namespace Valnorel.Business
{
    public class DoDepTable
    {
        private static DepTable GetDepTable(int id)
        {
            using (IDataReader reader = DBDepTable.GetOne(id))
            {
                return PopulateFromReader(reader);
            }
        }

        /// <summary>
        /// With no row the result is a DepTable with Id -1 and an empty Department, not null. A
        /// DBNull Department becomes an empty string.
        /// </summary>
        private static DepTable PopulateFromReader(IDataReader reader)
        {
            DepTable depTable = new DepTable();

            if (reader.Read())
            {
                depTable.Id = Convert.ToInt32(reader["Id"]);
                depTable.Department = reader["Department"].ToString();
            }

            return depTable;
        }

        /// <summary>
        /// Id takes whatever key DBDepTable.Create returns. The method returns true only when that
        /// key is above 0.
        /// </summary>
        private static bool Create(DepTable depTable)
        {
            int newId = 0;
            newId = DBDepTable.Create(depTable.Department);

            depTable.Id = newId;
            return (newId > 0);
        }

        private static bool Update(DepTable depTable)
        {
            return DBDepTable.Update(depTable.Id,depTable.Department);
        }

        /// <summary>
        /// An Id above 0, as from a row already read, updates. A fresh DepTable with Id -1 inserts.
        /// </summary>
        public static bool Save(DepTable depTable)
        {
            if (depTable.Id > 0)
            {
                return Update(depTable);
            }
            else
            {
                return Create(depTable);
            }
        }


        public static bool Delete(int id)
        {
            return DBDepTable.Delete(id);
        }

        public static int GetCount()
        {
            return DBDepTable.GetCount();
        }

        /// <summary>
        /// A DBNull Id makes Convert.ToInt32 throw. The finally still closes the reader, and the
        /// rows gathered so far are lost with the exception. No rows gives an empty list.
        /// </summary>
        private static IList<DepTable> LoadListFromReader(IDataReader reader)
        {
            IList<DepTable> depTables = new List<DepTable>();

            try
            {
                
                while (reader.Read())
                {
                    DepTable info = new DepTable();

                    info.Id = Convert.ToInt32(reader["Id"]);
                    info.Department = reader["Department"].ToString();
                    depTables.Add(info);
                } 
            }

            finally
            {
                // 不要忘记关掉Reader!
                reader.Close();
            }

            return depTables;
        }

        public static IList<DepTable> GetTopList(int id)
        {

            IDataReader reader = DBDepTable.GetTopList(id);

            return LoadListFromReader(reader);
        }

        public static IList<DepTable> GetAll()
        {
            IDataReader reader = DBDepTable.GetAll();

            return LoadListFromReader(reader);
        }

        /// <summary>
        /// DBDepTable.GetPage supplies both the rows and the total count, and that count replaces
        /// the 1 set first.
        /// </summary>
        public static IList<DepTable> GetPage(int pageNumber,int pageSize,out int itemCount)
        {
            itemCount = 1;

            IDataReader reader = DBDepTable.GetPage(pageNumber, pageSize, out itemCount);

            return LoadListFromReader(reader);
        }

        public static IList<DepTable> GetListPage(int pageNumber, int pageSize,int pid, out int itemCount)
        {
            itemCount = 1;

            IDataReader reader = DBDepTable.GetListPage(pageNumber, pageSize,pid, out itemCount);

            return LoadListFromReader(reader);
        }

    }
}
