/*
 * Maps classroom rows between DBClassRoom and ClassRoom objects. Reads get an IDataReader from
 * DBClassRoom. PopulateFromReader turns the first row into one object, and LoadListFromReader
 * turns every row into a list and closes the reader itself. Save chooses Create or Update from the
 * object's Id, and Create writes the new key back onto the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Valnorel.Data;

namespace Valnorel.Business
{
	public class DoClassRoom
	{
        private static ClassRoom GetClassRoom(int id)
        {
            using (IDataReader reader = DBClassRoom.GetOne(id))
            {
                return PopulateFromReader(reader);
            }
        }

        /// <summary>
        /// Reads at most one row. If the reader is empty, the caller gets a new ClassRoom with its
        /// constructor defaults, so a missing row is not signalled by null.
        /// </summary>
        private static ClassRoom PopulateFromReader(IDataReader reader)
        {
            ClassRoom classRoom = new ClassRoom();
            if (reader.Read())
            {
                // Convert.ToInt32 throws on a DBNull column, while ToString on DBNull gives an
                // empty string. So null names load as empty, but a null Id or DepID makes the read
                // fail.
                classRoom.Id = Convert.ToInt32(reader["Id"]);
                classRoom.RoomName = reader["RoomName"].ToString();
                classRoom.DepID = Convert.ToInt32(reader["DepID"]);
                classRoom.Department = reader["Department"].ToString();
            }
            return classRoom;
        }

        /// <summary>
        /// Id receives whatever key DBClassRoom.Create returns. A key of 0 or less reports failure,
        /// and since Save only updates when Id is above 0, a later Save tries another insert.
        /// </summary>
        private static bool Create(ClassRoom classRoom)
        {
            int newId = 0;

            newId = DBClassRoom.Create(classRoom.RoomName,classRoom.DepID,classRoom.Department);

            classRoom.Id = newId;

            return (newId > 0);
        }

        private static bool Update(ClassRoom classRoom)
        {
            return DBClassRoom.Update(classRoom.Id, classRoom.RoomName, classRoom.DepID, classRoom.Department );
        }

        public static bool Save(ClassRoom classRoom)
        {
            // Id 5 updates row 5, while Id 0 or -1 both lead to an insert.
            if (classRoom.Id > 0)
            {
                return Update(classRoom);
            }
            else
            {
                return Create(classRoom);
            }
        }

        public static bool Delete(int id)
        {
            return DBClassRoom.Delete(id);
        }

        public static int GetCount()
        {
            return DBClassRoom.GetCount();
        }

        /// <summary>
        /// The finally block closes the reader even if a conversion throws, which is why the list
        /// methods below use no using block of their own. An empty result gives an empty list, not
        /// null.
        /// </summary>
        private static IList<ClassRoom> LoadListFromReader(IDataReader reader)
        {
            IList<ClassRoom> tmpList = new List<ClassRoom>();
            try
            {
                while (reader.Read())
                {
                    ClassRoom tmp = new ClassRoom();
                    tmp.Id = Convert.ToInt32(reader["Id"]);
                    tmp.RoomName = reader["RoomName"].ToString();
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

        public static IList<ClassRoom> GetTopList(int id)
        {
            IDataReader reader = DBClassRoom.GetTopList(id);
            return LoadListFromReader(reader);
        }
        
        public static IList<ClassRoom> GetAll()
        {
            IDataReader reader = DBClassRoom.GetAll();
            return LoadListFromReader(reader);
        }

        public static IList<ClassRoom> GetPage(int pageNumber, int pageSize, out int itemCount)
        {
            itemCount = 1;
            IDataReader reader = DBClassRoom.GetPage(pageNumber, pageSize, out itemCount);

            return LoadListFromReader(reader);
        }

        public static IList<ClassRoom> GetListPage(int pageNumber, int pageSize, int pid, out int itemCount)
        {
            itemCount = 1;
            IDataReader reader = DBClassRoom.GetListPage(pageNumber, pageSize, pid, out itemCount);

            return LoadListFromReader(reader);
        }
        
        public static IList<ClassRoom> GetClassRoomByUserDep(string depName)
        {
        	IDataReader reader = DBClassRoom.GetClassRoomByDepName(depName);
            return LoadListFromReader(reader);
        }
    }
}
