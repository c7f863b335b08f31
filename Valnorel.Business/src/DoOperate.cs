/*
 * Maps Operate rows from DBOperate onto Operate objects and passes saves, deletes and counts back
 * to it. There are two list mappers. LoadListFromReader copies every column as stored, while
 * LoadListFromReaderF fills Department and RoomName with readable start and end times. The public
 * methods ending in F use the second mapper, so their results carry times in those two fields
 * rather than department and room names. List paths close their reader in finally, and GetOperate
 * disposes its reader through using.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Valnorel.Data;

namespace Valnorel.Business
{
    public class DoOperate
    {
        /// <summary>
        /// Returns an empty Operate rather than null when no row matches id. Only the first row is
        /// read.
        /// </summary>
        public static Operate GetOperate(int id)
        {
            using(IDataReader reader = DBOperate.GetOne(id))
            {
                return PopulateFromReader(reader);
            }
        }

        private static Operate PopulateFromReader(IDataReader reader)
        {
            Operate operate = new Operate();

            if (reader.Read())
            {
                operate.Id = Convert.ToInt32(reader["Id"]);
                operate.DateKey = Convert.ToInt32(reader["DateKey"]);
                operate.UserID = reader["UserID"].ToString();
                operate.UserName = reader["UserName"].ToString();
                operate.Comments = reader["Comments"].ToString();
                operate.StartTime = Convert.ToInt32(reader["StartTime"]);
                operate.EndTime = Convert.ToInt32(reader["EndTime"]);
                operate.Department = reader["Department"].ToString();
                operate.RoomID = Convert.ToInt32(reader["RoomID"]);
                operate.RoomName = reader["RoomName"].ToString();
                operate.UpdateTime = Convert.ToDateTime(reader["UpdateTime"]);
            }

            return operate;
        }

        /// <summary>
        /// Passes every field except Id to DBOperate.Create and stores the returned key in Id. The
        /// method returns true only when that key is above 0.
        /// </summary>
        private static bool Create(Operate operate)
        {
            int newId = 0;
            newId = DBOperate.Create(operate.DateKey,operate.UserID,operate.UserName,operate.Comments,operate.StartTime,operate.EndTime,operate.Department,operate.RoomID,operate.RoomName,operate.UpdateTime);

            operate.Id = newId;
            return (newId > 0);
        }

        private static bool Update(Operate operate)
        {
            return DBOperate.Update(operate.Id,operate.DateKey,operate.UserID,operate.UserName,operate.Comments,operate.StartTime,operate.EndTime,operate.Department,operate.RoomID,operate.RoomName,operate.UpdateTime);
        }

        /// <summary>
        /// An Id above 0 updates the existing row. Any other Id inserts a new row.
        /// </summary>
        public static bool Save(Operate operate)
        {
            if (operate.Id > 0)
            {
                return Update(operate);
            }
            else
            {
                return Create(operate);
            }
        }


        public static bool Delete(int id)
        {
            return DBOperate.Delete(id);
        }

        public static int GetCount()
        {
            return DBOperate.GetCount();
        }

        /// <summary>
        /// The Department and RoomName columns are never read here; those fields are built from
        /// StartTime and EndTime instead. Every other field matches what LoadListFromReader
        /// produces.
        /// </summary>
        private static IList<Operate> LoadListFromReaderF(IDataReader reader)
        {
            IList<Operate> operates = new List<Operate>();

            try
            {
                
                while (reader.Read())
                {
                    Operate info = new Operate();

                    info.Id = Convert.ToInt32(reader["Id"]);
                    info.DateKey = Convert.ToInt32(reader["DateKey"]);
                    info.UserID = reader["UserID"].ToString();
                    info.UserName = reader["UserName"].ToString();
                    info.Comments = reader["Comments"].ToString();
                    info.StartTime = Convert.ToInt32(reader["StartTime"]);
                    info.EndTime = Convert.ToInt32(reader["EndTime"]);
                    // Times are stored as integers of the form hours followed by two minute
                    // digits. For example, 830 becomes "8点30分" and 1430 becomes "14点30分".
                    // At least three digits, so a time before one o'clock such as 0 or 5 becomes
                    // "0点00分" or "0点05分".
                    string start = info.StartTime.ToString("000");
                    string end = info.EndTime.ToString("000");
                    // Department receives the start-time text, and RoomName below receives the
                    // end-time text. With StartTime 900 and EndTime 1130 they read "9点00分" and
                    // "11点30分".
                    info.Department = start.Insert(start.Length-2,"点")+"分";
                    info.RoomID = Convert.ToInt32(reader["RoomID"]);
                    info.RoomName = end.Insert(end.Length-2,"点")+"分";
                    info.UpdateTime = Convert.ToDateTime(reader["UpdateTime"]);
                    operates.Add(info);
                } 
            }

            finally
            {
                // 不要忘记关掉Reader!
                reader.Close();
            }

            return operates;
        }

        /// <summary>
        /// Copies each column as stored. A DBNull in any integer or date column throws from
        /// Convert, while DBNull text columns become empty strings.
        /// </summary>
        private static IList<Operate> LoadListFromReader(IDataReader reader)
        {
            IList<Operate> operates = new List<Operate>();

            try
            {
                
                while (reader.Read())
                {
                    Operate info = new Operate();

                    info.Id = Convert.ToInt32(reader["Id"]);
                    info.DateKey = Convert.ToInt32(reader["DateKey"]);
                    info.UserID = reader["UserID"].ToString();
                    info.UserName = reader["UserName"].ToString();
                    info.Comments = reader["Comments"].ToString();
                    info.StartTime = Convert.ToInt32(reader["StartTime"]);
                    info.EndTime = Convert.ToInt32(reader["EndTime"]);
                    info.Department = reader["Department"].ToString();
                    info.RoomID = Convert.ToInt32(reader["RoomID"]);
                    info.RoomName = reader["RoomName"].ToString();
                    info.UpdateTime = Convert.ToDateTime(reader["UpdateTime"]);
                    operates.Add(info);
                } 
            }

            finally
            {
                // 不要忘记关掉Reader!
                reader.Close();
            }

            return operates;
        }

        public static IList<Operate> GetTopList(int id)
        {

            IDataReader reader = DBOperate.GetTopList(id);

            return LoadListFromReader(reader);
        }

        public static IList<Operate> GetListByRoomAndDate(int dateKey,int roomID)
        {
            IDataReader reader = DBOperate.GetListByRoomAndDate(dateKey,roomID);

            return LoadListFromReader(reader);
        }

        /// <summary>
        /// Runs the same query as GetListByRoomAndDate but maps with LoadListFromReaderF, so
        /// Department and RoomName hold the formatted start and end times.
        /// </summary>
        public static IList<Operate> GetListByRoomAndDateF(int dateKey, int roomID)
        {
            IDataReader reader = DBOperate.GetListByRoomAndDate(dateKey, roomID);

            return LoadListFromReaderF(reader);
        }

        /// <summary>
        /// Passes the date range and room to DBOperate.GetListByRoomAndDateSpan and maps with
        /// LoadListFromReaderF. The results carry the same time-text fields as
        /// GetListByRoomAndDateF.
        /// </summary>
        public static IList<Operate> GetListByRoomAndDateSpanF(int startDate, int endDate, int roomID)
        {
            IDataReader reader = DBOperate.GetListByRoomAndDateSpan(startDate,endDate,roomID);

            return LoadListFromReaderF(reader);
        }

        public static IList<Operate> GetAll()
        {
            IDataReader reader = DBOperate.GetAll();

            return LoadListFromReader(reader);
        }

        public static IList<Operate> GetPage(int pageNumber,int pageSize,out int itemCount)
        {
            itemCount = 1;

            IDataReader reader = DBOperate.GetPage(pageNumber, pageSize, out itemCount);

            return LoadListFromReader(reader);
        }

        /// <summary>
        /// pid is passed unchanged to DBOperate.GetListPage, and the total count comes back through
        /// itemCount.
        /// </summary>
        public static IList<Operate> GetListPage(int pageNumber, int pageSize,int pid, out int itemCount)
        {
            itemCount = 1;

            IDataReader reader = DBOperate.GetListPage(pageNumber, pageSize,pid, out itemCount);

            return LoadListFromReader(reader);
        }

    }
}
