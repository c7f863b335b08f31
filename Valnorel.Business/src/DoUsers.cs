/*
 * Maps user rows from DBUsers into Users objects and back. Single lookups by the numeric Id or by
 * the UserID string use PopulateFromReader. List reads use either LoadListFromReader, which fills
 * every column, or LoadPartDataListFromReader, which fills only four columns for the department
 * queries. Save inserts or updates by Id and sends every field.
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
	public class DoUsers
	{
        /// <summary>
        /// A missing Id yields a default Users object rather than null, and using closes the reader
        /// after the read.
        /// </summary>
        public static Users GetUsers(int id)
        {
            using (IDataReader reader = DBUsers.GetOne(id))
            {
                return PopulateFromReader(reader);
            }
        }

        /// <summary>
        /// Reads the first row only. Status, UserLevel and DepID go through Convert.ToInt32, IsMale
        /// and Enabled through Convert.ToBoolean, and the two times through Convert.ToDateTime;
        /// each of these throws on DBNull. String columns turn DBNull into an empty string.
        /// </summary>
        private static Users PopulateFromReader(IDataReader reader)
        {
            Users users = new Users();
            if (reader.Read())
            {
                users.Id = Convert.ToInt32(reader["Id"]);
                users.UserID = reader["UserID"].ToString();
                users.Name = reader["Name"].ToString();
                users.Password = reader["Password"].ToString();
                users.Declaring = reader["Declaring"].ToString();
                users.Status = Convert.ToInt32(reader["Status"]);
                users.IsMale = Convert.ToBoolean(reader["IsMale"]);
                users.UserLevel = Convert.ToInt32(reader["UserLevel"]);
                users.Enabled = Convert.ToBoolean(reader["Enabled"]);
                users.RegisterTime = Convert.ToDateTime(reader["RegisterTime"]);
                users.LastLoginTime = Convert.ToDateTime(reader["LastLoginTime"]);
                users.DepID = Convert.ToInt32(reader["DepID"]);
                users.Department = reader["Department"].ToString();
            }
            return users;
        }

        /// <summary>
        /// Sends every field except Id, with RegisterTime and LastLoginTime passed as they stand on
        /// the object. The returned key is stored in Id, and only a key above 0 counts as success.
        /// </summary>
        private static bool Create(Users users)
        {
            int newId = 0;

            newId = DBUsers.Create(users.UserID, users.Name, users.Password, users.Declaring, users.Status, users.IsMale, users.UserLevel, users.Enabled, users.RegisterTime, users.LastLoginTime, users.DepID, users.Department);

            users.Id = newId;

            return (newId > 0);
        }

        private static bool Update(Users users)
        {
            return DBUsers.Update(users.Id, users.UserID, users.Name, users.Password, users.Declaring, users.Status, users.IsMale, users.UserLevel, users.Enabled, users.RegisterTime, users.LastLoginTime, users.DepID, users.Department);
        }

        /// <summary>
        /// An Id above 0 updates that row, and any other value inserts a new one.
        /// </summary>
        public static bool Save(Users users)
        {
            if (users.Id > 0)
            {
                return Update(users);
            }
            else
            {
                return Create(users);
            }
        }

        public static bool Delete(int id)
        {
            return DBUsers.Delete(id);
        }

        public static int GetCount()
        {
            return DBUsers.GetCount();
        }

        /// <summary>
        /// Closes the reader in finally, so callers pass it in without a using block. A conversion
        /// error on any row throws and discards the rows read so far.
        /// </summary>
        private static IList<Users> LoadListFromReader(IDataReader reader)
        {
            IList<Users> tmpList = new List<Users>();
            try
            {
                while (reader.Read())
                {
                    Users tmp = new Users();
                    tmp.Id = Convert.ToInt32(reader["Id"]);
                    tmp.UserID = reader["UserID"].ToString();
                    tmp.Name = reader["Name"].ToString();
                    tmp.Password = reader["Password"].ToString();
                    tmp.Declaring = reader["Declaring"].ToString();
                    tmp.Status = Convert.ToInt32(reader["Status"]);
                    tmp.IsMale = Convert.ToBoolean(reader["IsMale"]);
                    tmp.UserLevel = Convert.ToInt32(reader["UserLevel"]);
                    tmp.Enabled = Convert.ToBoolean(reader["Enabled"]);
                    tmp.RegisterTime = Convert.ToDateTime(reader["RegisterTime"]);
                    tmp.LastLoginTime = Convert.ToDateTime(reader["LastLoginTime"]);
                    tmp.DepID = Convert.ToInt32(reader["DepID"]);
                    tmp.Department = reader["Department"].ToString();

                    tmpList.Add(tmp);
                }
            }
            finally
            {
                reader.Close();
            }
            return tmpList;
        }
        
        
        /// <summary>
        /// Leaves Password, Declaring, Status, IsMale, UserLevel, Enabled, LastLoginTime, DepID and
        /// Department at the Users defaults. Update sends all of those, so saving a user from this
        /// loader sends the defaults in their place.
        /// </summary>
        private static IList<Users> LoadPartDataListFromReader(IDataReader reader)
        {
            IList<Users> tmpList = new List<Users>();
            try
            {
                while (reader.Read())
                {
                    Users tmp = new Users();
                    tmp.Id = Convert.ToInt32(reader["Id"]);
                    tmp.UserID = reader["UserID"].ToString();
                    tmp.Name = reader["Name"].ToString();
                    tmp.RegisterTime = Convert.ToDateTime(reader["RegisterTime"]);

                    tmpList.Add(tmp);
                }
            }
            finally
            {
                reader.Close();
            }
            return tmpList;
        }

        public static IList<Users> GetTopList(int id)
        {
            IDataReader reader = DBUsers.GetTopList(id);
            return LoadListFromReader(reader);
        }
        
        public static IList<Users> GetAll()
        {
            IDataReader reader = DBUsers.GetAll();
            return LoadListFromReader(reader);
        }
        
        /// <summary>
        /// Uses the partial loader, so only Id, UserID, Name and RegisterTime are filled in the
        /// returned users.
        /// </summary>
        public static IList<Users> GetUserByDep(string department)
        {
            IDataReader reader = DBUsers.GetListByDep(department);
            return LoadPartDataListFromReader(reader);
        }
        
        
        /// <summary>
        /// Uses the same partial mapping as GetUserByDep; which rows are returned is decided by
        /// DBUsers.GetNewListByDep.
        /// </summary>
        public static IList<Users> GetNewUserByDep(string department)
        {
            IDataReader reader = DBUsers.GetNewListByDep(department);
            return LoadPartDataListFromReader(reader);
        }

        public static IList<Users> GetPage(int pageNumber, int pageSize, out int itemCount)
        {
            itemCount = 1;
            IDataReader reader = DBUsers.GetPage(pageNumber, pageSize, out itemCount);

            return LoadListFromReader(reader);
        }

        public static IList<Users> GetListPage(int pageNumber, int pageSize, int pid, out int itemCount)
        {
            itemCount = 1;
            IDataReader reader = DBUsers.GetListPage(pageNumber, pageSize, pid, out itemCount);

            return LoadListFromReader(reader);
        }
        
        /// <summary>
        /// Looks up by the UserID string column rather than the numeric Id. No match gives a
        /// default Users object, not null.
        /// </summary>
        public static Users GetUserByID(string userID)
        {
        	using (IDataReader reader = DBUsers.GetOneByUserID(userID))
            {
                return PopulateFromReader(reader);
            }
        }
    }
}
