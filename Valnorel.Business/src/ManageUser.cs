/*
 * Works as its own record. An instance loads itself from DBManageUser in its id or userName
 * constructor, keeps ID, UserName and PassWord in private fields, and writes them back through
 * Save, which updates when ID is above 0 and inserts otherwise. Static methods cover deletion,
 * counting and list reads, which build instances field by field.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Valnorel.Data;

namespace Valnorel.Business
{
    public class ManageUser
	{
		/// <summary>
		/// -1 marks an instance that has not been loaded from or saved to the database. It stays -1
		/// when a constructor's lookup finds no row.
		/// </summary>
		private int iD = -1;
		private string userName = string.Empty;
		private string passWord = string.Empty;

        public ManageUser()
		{
		}

        public ManageUser(int id)
        {
            GetManageUser(id);
        }

        public ManageUser(string userName)
        {
            GetManageUser(userName);
        }

        public int ID
		{
			get
			{
				return iD;
			}
			set
			{
				iD = value;
			}
		}
		
		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				userName = value;
			}
		}
		
		public string PassWord
		{
			get
			{
				return passWord;
			}
			set
			{
				passWord = value;
			}
		}
		
			
		private void GetManageUser(string userName)
        {
			using(IDataReader reader = DBManageUser.GetOne(userName))
			{
				PopulateFromReader(reader);
			}
		}
		
		private void GetManageUser(int id)
        {
			using(IDataReader reader = DBManageUser.GetOne(id))
			{
				PopulateFromReader(reader);
			}
		}
		
		/// <summary>
		/// Copies the first row only. With no row the fields keep their defaults, so callers of the
		/// loading constructors see ID -1 rather than an exception.
		/// </summary>
		private void PopulateFromReader(IDataReader reader)
        {
		    if(reader.Read())
            {
				iD = Convert.ToInt32(reader["ID"]);
				userName = reader["UserName"].ToString();
				passWord = reader["PassWord"].ToString();
			}
		}
		
		/// <summary>
		/// ID takes the key DBManageUser.Create returns. If that key is 0 or less, Save reports
		/// false and the next Save inserts again.
		/// </summary>
		private bool Create()
        {
            int newId = 0;
			
			newId = DBManageUser.Create(userName, passWord);

			iD = newId;

			return (newId > 0);
		}
		
		private bool Update()
        {
			return DBManageUser.Update(iD, userName, passWord);
		}
		
		
		public bool Save()
        {
			if(iD > 0)
            {
				return Update();
			}
			else
            {
				return Create();
			}
		}
		
		public static bool Delete(int id)
        {
			return DBManageUser.Delete(id);
		}
		
		public static int GetCount()
        {
			return DBManageUser.GetCount();
		}

        /// <summary>
        /// Sets the private fields directly, which C# allows inside the same class. The finally
        /// block closes the reader even if a row fails to convert.
        /// </summary>
        private static List<ManageUser> LoadListFromReader(IDataReader reader)
        {
            List<ManageUser> tmpList = new List<ManageUser>();
			try{
				while(reader.Read())
                {
                    ManageUser tmp = new ManageUser();
					tmp.iD = Convert.ToInt32(reader["ID"]);
					tmp.userName = reader["UserName"].ToString();
					tmp.passWord = reader["PassWord"].ToString();
					tmpList.Add(tmp);
				}
			}
			finally
            {
				reader.Close();
			}
			return tmpList;
		}

        public static List<ManageUser> GetTopList(int id)
        {
			IDataReader reader = DBManageUser.GetTopList(id);
			return LoadListFromReader(reader);
		}
		
        public static List<ManageUser> GetAll()
        {
			IDataReader reader = DBManageUser.GetAll();
			return LoadListFromReader(reader);
		}		

        public static List<ManageUser> GetPage(int pageNumber, int pageSize, out int itemCount)
        {
        	itemCount = 1;
            IDataReader reader = DBManageUser.GetPage(pageNumber, pageSize, out itemCount);
            
            return LoadListFromReader(reader);
        }
        
        public static List<ManageUser> GetListPage(int pageNumber, int pageSize, int pid, out int itemCount)
        {
        	itemCount = 1;
            IDataReader reader = DBManageUser.GetListPage(pageNumber, pageSize, pid, out itemCount);
            
            return LoadListFromReader(reader);
        }
    }
}
