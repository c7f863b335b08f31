/*
 * Maps classroom configuration rows from DBClassRoomConfig onto ClassRoomConfig objects and passes
 * saves, deletes and counts back to it. Single-row reads wrap the reader in using and take only
 * its first row. List reads hand the reader to LoadListFromReader, which closes it itself. Save
 * chooses update or insert from the Id, and an insert writes the new key back into the object. The
 * lookup by room uses a second mapper that replaces RoomName with a readable form of the stop
 * time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Valnorel.Data;

namespace Valnorel.Business
{
    public class DoClassRoomConfig
    {
        private static ClassRoomConfig GetClassRoomConfig(int id)
        {
            using (IDataReader reader = DBClassRoomConfig.GetOne(id))
            {
                return PopulateFromReader(reader);
            }
        }

        /// <summary>
        /// Returns an empty ClassRoomConfig, not null, when the room has no row. RoomName in the
        /// result holds the formatted stop time from PopulateFromReaderF, not a stored room name.
        /// </summary>
        public static ClassRoomConfig GetClassRoomConfigByRoomID(int roomID)
        {
            using (IDataReader reader = DBClassRoomConfig.GetOneByRoomID(roomID))
            {
                return PopulateFromReaderF(reader);
            }
        }

        /// <summary>
        /// Reads at most the first row, and any further rows are ignored. With no row, the object
        /// keeps its constructor defaults. A DBNull in an integer or date column makes Convert
        /// throw, while a DBNull room name becomes an empty string.
        /// </summary>
        private static ClassRoomConfig PopulateFromReader(IDataReader reader)
        {
            ClassRoomConfig classRoomConfig = new ClassRoomConfig();

            if (reader.Read())
            {
                classRoomConfig.Id = Convert.ToInt32(reader["Id"]);
                classRoomConfig.DaySpan = Convert.ToInt32(reader["DaySpan"]);
                classRoomConfig.StopTime = Convert.ToInt32(reader["StopTime"]);
                classRoomConfig.RoomID = Convert.ToInt32(reader["RoomID"]);
                classRoomConfig.RoomName = reader["RoomName"].ToString();
                classRoomConfig.ModifyDate = Convert.ToDateTime(reader["ModifyDate"]);
            }

            return classRoomConfig;
        }

        private static ClassRoomConfig PopulateFromReaderF(IDataReader reader)
        {
            ClassRoomConfig classRoomConfig = new ClassRoomConfig();

            if (reader.Read())
            {
                classRoomConfig.Id = Convert.ToInt32(reader["Id"]);
                classRoomConfig.DaySpan = Convert.ToInt32(reader["DaySpan"]);
                classRoomConfig.StopTime = Convert.ToInt32(reader["StopTime"]);
                // At least three digits, so a stop time of 0 becomes "0点00分".
                string stopTime = classRoomConfig.StopTime.ToString("000");
                // Inserting two characters from the end splits the hours from the minutes: 1430
                // gives "14点30分" and 930 gives "9点30分".
                classRoomConfig.RoomName = stopTime.Insert(stopTime.Length - 2, "点") + "分";
                classRoomConfig.RoomID = Convert.ToInt32(reader["RoomID"]);
                classRoomConfig.ModifyDate = Convert.ToDateTime(reader["ModifyDate"]);
            }

            return classRoomConfig;
        }

        /// <summary>
        /// Id takes whatever key DBClassRoomConfig.Create returns, even on failure. A key of 0 or
        /// less yields false, and because Id then stays at 0 or below, a later Save inserts again
        /// instead of updating.
        /// </summary>
        private static bool Create(ClassRoomConfig classRoomConfig)
        {
            int newId = 0;
            newId = DBClassRoomConfig.Create(classRoomConfig.DaySpan,classRoomConfig.StopTime,classRoomConfig.RoomID,classRoomConfig.RoomName,classRoomConfig.ModifyDate);

            classRoomConfig.Id = newId;
            return (newId > 0);
        }

        private static bool Update(ClassRoomConfig classRoomConfig)
        {
            return DBClassRoomConfig.Update(classRoomConfig.Id,classRoomConfig.DaySpan,classRoomConfig.StopTime,classRoomConfig.RoomID,classRoomConfig.RoomName,classRoomConfig.ModifyDate);
        }

        /// <summary>
        /// An Id above 0 updates the existing row. An Id of 0 or below inserts a new row.
        /// </summary>
        public static bool Save(ClassRoomConfig classRoomConfig)
        {
            if (classRoomConfig.Id > 0)
            {
                return Update(classRoomConfig);
            }
            else
            {
                return Create(classRoomConfig);
            }
        }


        public static bool Delete(int id)
        {
            return DBClassRoomConfig.Delete(id);
        }

        public static int GetCount()
        {
            return DBClassRoomConfig.GetCount();
        }

        /// <summary>
        /// Builds one object per row, in reader order. The reader is closed in finally, so callers
        /// that skip using still release it. If a Convert call throws partway through, the
        /// exception propagates and the rows read so far are discarded. An empty result gives an
        /// empty list, not null.
        /// </summary>
        private static IList<ClassRoomConfig> LoadListFromReader(IDataReader reader)
        {
            IList<ClassRoomConfig> classRoomConfigs = new List<ClassRoomConfig>();

            try
            {
                
                while (reader.Read())
                {
                    ClassRoomConfig info = new ClassRoomConfig();

                    info.Id = Convert.ToInt32(reader["Id"]);
                    info.DaySpan = Convert.ToInt32(reader["DaySpan"]);
                    info.StopTime = Convert.ToInt32(reader["StopTime"]);
                    info.RoomID = Convert.ToInt32(reader["RoomID"]);
                    info.RoomName = reader["RoomName"].ToString();
                    info.ModifyDate = Convert.ToDateTime(reader["ModifyDate"]);
                    classRoomConfigs.Add(info);
                } 
            }

            finally
            {
                // 不要忘记关掉Reader!
                reader.Close();
            }

            return classRoomConfigs;
        }

        public static IList<ClassRoomConfig> GetTopList(int id)
        {

            IDataReader reader = DBClassRoomConfig.GetTopList(id);

            return LoadListFromReader(reader);
        }

        public static IList<ClassRoomConfig> GetAll()
        {
            IDataReader reader = DBClassRoomConfig.GetAll();

            return LoadListFromReader(reader);
        }

        /// <summary>
        /// pageNumber and pageSize go straight to the data layer, which also supplies the total
        /// through itemCount. Only the returned rows are mapped here.
        /// </summary>
        public static IList<ClassRoomConfig> GetPage(int pageNumber,int pageSize,out int itemCount)
        {
            itemCount = 1;

            IDataReader reader = DBClassRoomConfig.GetPage(pageNumber, pageSize, out itemCount);

            return LoadListFromReader(reader);
        }

        /// <summary>
        /// Same as GetPage, except that pid is also passed unchanged to
        /// DBClassRoomConfig.GetListPage.
        /// </summary>
        public static IList<ClassRoomConfig> GetListPage(int pageNumber, int pageSize,int pid, out int itemCount)
        {
            itemCount = 1;

            IDataReader reader = DBClassRoomConfig.GetListPage(pageNumber, pageSize,pid, out itemCount);

            return LoadListFromReader(reader);
        }

    }
}
