/*
 * Runs once from top to bottom. It saves a department, then a room, a room setting, a user and two
 * bookings that point back to it by Id and name, and then prints the rooms, the day's bookings and
 * one field of the setting. Each save needs the Id produced by the save before it.
 */
using System;
using System.Text;
using Valnorel.Business;

namespace BookingDemo
{
    /// <summary>
    /// Saves a department, a room, its setting, a user and two bookings for one day in the
    /// database that App.config names, then prints them as read back from it.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // UTF-8 without a byte-order mark, so the Chinese names are written to the console as
            // they are stored.
            Console.OutputEncoding = new UTF8Encoding(false);
            // The yyyyMMdd text is eight digits, so it parses to an int in the same form as
            // DateKey.
            int today = int.Parse(DateTime.Today.ToString("yyyyMMdd"));

            // The HHmmss suffix makes each run's department name differ by the time of day, to the
            // second.
            DepTable dep = new DepTable { Department = "数学系 " + DateTime.Now.ToString("HHmmss") };
            DoDepTable.Save(dep);
            // dep.Id is read after DoDepTable.Save has returned.
            ClassRoom room = new ClassRoom { RoomName = "教学楼101", DepID = dep.Id, Department = dep.Department };
            DoClassRoom.Save(room);
            DoClassRoomConfig.Save(new ClassRoomConfig { DaySpan = 7, StopTime = 1730, RoomID = room.Id, RoomName = room.RoomName });
            Users user = new Users { UserID = "t01", Name = "张老师", Password = "secret", DepID = dep.Id, Department = dep.Department };
            DoUsers.Save(user);
            DoOperate.Save(new Operate { DateKey = today, UserID = user.UserID, UserName = user.Name, Comments = "高等数学", StartTime = 1400, EndTime = 1530, Department = dep.Department, RoomID = room.Id, RoomName = room.RoomName });
            // This booking is saved second but has the earlier StartTime, 830 against 1400.
            DoOperate.Save(new Operate { DateKey = today, UserID = user.UserID, UserName = user.Name, Comments = "线性代数", StartTime = 830, EndTime = 1000, Department = dep.Department, RoomID = room.Id, RoomName = room.RoomName });

            Console.WriteLine("Rooms of " + dep.Department + ":");
            foreach (ClassRoom r in DoClassRoom.GetClassRoomByUserDep(dep.Department))
                Console.WriteLine("  " + r.Id + " " + r.RoomName);
            Console.WriteLine("Bookings on " + today + ":");
            // The query uses the same today value and room.Id that the two bookings were saved
            // with.
            foreach (Operate o in DoOperate.GetListByRoomAndDateF(today, room.Id))
                Console.WriteLine("  " + o.Department + " - " + o.RoomName + "  " + o.UserName + "  " + o.Comments);
            Console.WriteLine("Stop time: " + DoClassRoomConfig.GetClassRoomConfigByRoomID(room.Id).RoomName);
        }
    }
}
