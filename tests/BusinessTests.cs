/*
 * Exercises the data-access classes against a live PostgreSQL database and checks that the wire
 * message types survive a protobuf-net round trip. Each database test first truncates its table
 * and resets its identity, so rows get ids 1, 2, 3 in insertion order, and every expected id array
 * depends on that. A test saves rows, updates one by saving it again and checks that type's own
 * queries. It then hands the shared listing, paging, counting and deletion checks to Lists, along
 * with the ids it expects.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Npgsql;
using Valnorel.Business;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The generic Func delegates cannot declare an out parameter, so these two types let Lists
    /// take GetPage and GetListPage, which return one page and report the total matching row count
    /// through itemCount.
    /// </summary>
    public delegate IList<T> Page<T>(int pageNumber, int pageSize, out int itemCount);
    public delegate IList<T> ListPage<T>(int pageNumber, int pageSize, int pid, out int itemCount);

    /// <summary>
    /// Runs against the PostgreSQL database of tests/App.config; each test empties its tables first.
    /// </summary>
    public class BusinessTests
    {
        /// <summary>
        /// Fixed timestamp for every date field, so values read back compare exactly; it has a time
        /// of day, which BookingRecords relies on when it moves a range start by one hour.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 12, 14, 9, 15, 0);

        /// <summary>
        /// Empties the named tables in one statement; RESTART IDENTITY resets their sequences so
        /// the next insert gets id 1 again, which the expected ids in every test assume.
        /// </summary>
        private static void Clear(params string[] tables)
        {
            // The connection string comes from the test App.config, and leaving the using block
            // closes the connection.
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Valnorel"].ConnectionString))
            {
                connection.Open();
                new NpgsqlCommand("TRUNCATE " + string.Join(", ", tables) + " RESTART IDENTITY", connection).ExecuteNonQuery();
            }
        }

        // ids are all stored rows by Id, of which pidIds have the parent key pid; the first of ids
        // is deleted at the end.
        private static void Lists<T>(Func<T, int> idOf, int[] ids, int pid, int[] pidIds, Func<IList<T>> getAll, Func<int, IList<T>> getTopList,
            Page<T> getPage, ListPage<T> getListPage, Func<int> getCount, Func<int, bool> delete)
        {
            int count;
            // GetAll must return every row in id order.
            Assert.Equal(ids, getAll().Select(idOf));
            Assert.Equal(ids.Take(2), getTopList(2).Select(idOf));
            // Page numbers start at 1: with ids 1 to 5, page 2 of size 2 holds ids 3 and 4, and
            // count is the total of 5, not the page length.
            Assert.Equal(ids.Skip(2).Take(2), getPage(2, 2, out count).Select(idOf));
            Assert.Equal(ids.Length, count);
            // The parent-filtered page is counted over pidIds only; with pidIds 1, 2, 3 and 5 and
            // a page size of 1, page 2 is id 2 and count is 4.
            Assert.Equal(pidIds.Skip(1).Take(1), getListPage(2, 1, pid, out count).Select(idOf));
            Assert.Equal(pidIds.Length, count);
            Assert.Equal(ids.Length, getCount());
            // Deleting a present id reports true, deleting it again reports false because no row
            // matches, and the count drops by exactly one.
            Assert.True(delete(ids[0]));
            Assert.False(delete(ids[0]));
            Assert.Equal(ids.Length - 1, getCount());
        }

        [Fact]
        public void Departments()
        {
            Clear("DepTable");
            var deps = new[] { "数学系", "物理系", "化学系" }.Select(name => new DepTable { Department = name }).ToList();
            // Save inserts each new row and writes the generated Id back onto the object, as the
            // 1, 2, 3 check below shows.
            foreach (var dep in deps) Assert.True(DoDepTable.Save(dep));
            deps[1].Department = "物理与电子系";
            // Saving an object whose Id is already set updates that row instead of adding one;
            // GetAll still has three rows, with the new name at index 1.
            Assert.True(DoDepTable.Save(deps[1]));
            Assert.Equal("物理与电子系", DoDepTable.GetAll()[1].Department);
            int[] ids = deps.Select(d => d.Id).ToArray();
            Assert.Equal(new[] { 1, 2, 3 }, ids);
            // pid 99 belongs to no department, yet every id is expected from the list page, so the
            // department list page does not filter by pid.
            Lists(d => d.Id, ids, 99, ids, DoDepTable.GetAll, DoDepTable.GetTopList, DoDepTable.GetPage, DoDepTable.GetListPage, DoDepTable.GetCount, DoDepTable.Delete);
        }

        [Fact]
        public void Classrooms()
        {
            Clear("ClassRoom");
            // The first two rooms belong to department 1 and the third to department 2.
            var rooms = new[] { "101", "102", "201" }.Select((name, i) => new ClassRoom { RoomName = name, DepID = i < 2 ? 1 : 2, Department = i < 2 ? "数学系" : "物理系" }).ToList();
            foreach (var room in rooms) Assert.True(DoClassRoom.Save(room));
            rooms[0].RoomName = "101A";
            Assert.True(DoClassRoom.Save(rooms[0]));
            // The lookup is by department name and returns rooms in id order, including the
            // renamed room; a name with no rooms gives an empty list rather than null.
            Assert.Equal(new[] { "101A", "102" }, DoClassRoom.GetClassRoomByUserDep("数学系").Select(r => r.RoomName));
            Assert.Empty(DoClassRoom.GetClassRoomByUserDep("化学系"));
            // Here pid is the DepID, so the list page covers rooms 1 and 2.
            Lists(r => r.Id, new[] { 1, 2, 3 }, 1, new[] { 1, 2 }, DoClassRoom.GetAll, DoClassRoom.GetTopList, DoClassRoom.GetPage, DoClassRoom.GetListPage, DoClassRoom.GetCount, DoClassRoom.Delete);
        }

        [Fact]
        public void RoomSettings()
        {
            Clear("ClassRoomConfig");
            // Stop times are written as hour times 100 plus minutes; room ids run 1, 2, 3.
            var settings = new[] { 1730, 930, 2000 }.Select((stop, i) => new ClassRoomConfig { DaySpan = 7, StopTime = stop, RoomID = i + 1, RoomName = "10" + i, ModifyDate = Day }).ToList();
            foreach (var setting in settings) Assert.True(DoClassRoomConfig.Save(setting));
            settings[0].DaySpan = 14;
            Assert.True(DoClassRoomConfig.Save(settings[0]));
            // Reading by RoomID returns the updated DaySpan, but RoomName comes back as the stop
            // time, formatted as the hour, the character 点, two-digit minutes and 分: 1730 gives
            // 17点30分.
            ClassRoomConfig first = DoClassRoomConfig.GetClassRoomConfigByRoomID(1);
            Assert.Equal(new object[] { 14, 1730, "17点30分", Day }, new object[] { first.DaySpan, first.StopTime, first.RoomName, first.ModifyDate });
            Assert.Equal("9点30分", DoClassRoomConfig.GetClassRoomConfigByRoomID(2).RoomName);
            // An unknown RoomID yields an object with Id -1 rather than null.
            Assert.Equal(-1, DoClassRoomConfig.GetClassRoomConfigByRoomID(42).Id);
            // pid is the RoomID here, so only config 2, for room 2, is on the list page.
            Lists(c => c.Id, new[] { 1, 2, 3 }, 2, new[] { 2 }, DoClassRoomConfig.GetAll, DoClassRoomConfig.GetTopList, DoClassRoomConfig.GetPage, DoClassRoomConfig.GetListPage, DoClassRoomConfig.GetCount, DoClassRoomConfig.Delete);
            // No RoomName is set, so the name read back can only come from the stop time; 0 keeps
            // an unpadded hour and padded minutes.
            Assert.True(DoClassRoomConfig.Save(new ClassRoomConfig { DaySpan = 7, StopTime = 0, RoomID = 7, ModifyDate = Day }));
            Assert.Equal("0点00分", DoClassRoomConfig.GetClassRoomConfigByRoomID(7).RoomName);
        }

        private static Operate Booking(int dateKey, int roomID, int start, int end)
        {
            // Only the date key, room and times vary; the user, comment and department are fixed,
            // and the booking is returned with its generated Id.
            var booking = new Operate { DateKey = dateKey, UserID = "t01", UserName = "张老师", Comments = "高数", StartTime = start, EndTime = end, Department = "数学系", RoomID = roomID, RoomName = "101", UpdateTime = Day };
            Assert.True(DoOperate.Save(booking));
            return booking;
        }

        [Fact]
        public void Bookings()
        {
            Clear("Operate");
            // Five bookings get ids 1 to 5: ids 1, 2 and 4 share the first day, id 3 falls on the
            // next day and id 5 two days on, and only id 4 is in room 2.
            Booking(20261214, 1, 1400, 1530);
            Operate morning = Booking(20261214, 1, 830, 1000);
            Booking(20261215, 1, 800, 900);
            Booking(20261214, 2, 900, 1000);
            Booking(20261216, 1, 1900, 2100);
            morning.Comments = "线代";
            Assert.True(DoOperate.Save(morning));
            // GetOperate reads one booking by Id with every stored field, including the updated
            // comment.
            Operate read = DoOperate.GetOperate(morning.Id);
            Assert.Equal(new object[] { 20261214, "t01", "张老师", "线代", 830, 1000, "数学系", 1, "101", Day },
                new object[] { read.DateKey, read.UserID, read.UserName, read.Comments, read.StartTime, read.EndTime, read.Department, read.RoomID, read.RoomName, read.UpdateTime });
            // A missing Id yields Id -1 rather than null.
            Assert.Equal(-1, DoOperate.GetOperate(99).Id);
            // Bookings for one room and day come back in start-time order, not id order: 830 (id
            // 2) comes before 1400 (id 1).
            Assert.Equal(new[] { 2, 1 }, DoOperate.GetListByRoomAndDate(20261214, 1).Select(o => o.Id));
            // The F variant puts the formatted start time in Department and the formatted end time
            // in RoomName, keeping the same order.
            Assert.Equal(new[] { "8点30分|10点00分", "14点00分|15点30分" }, DoOperate.GetListByRoomAndDateF(20261214, 1).Select(o => o.Department + "|" + o.RoomName));
            // Both date keys are inclusive and rows are ordered by day, then start time, so the
            // next day's 800 booking, id 3, comes last; room 2 and the booking two days on are
            // left out.
            Assert.Equal(new[] { 2, 1, 3 }, DoOperate.GetListByRoomAndDateSpanF(20261214, 20261215, 1).Select(o => o.Id));
            Assert.Equal("8点00分", DoOperate.GetListByRoomAndDateSpanF(20261214, 20261215, 1)[2].Department);
            // pid is the RoomID, so the list page covers the room 1 bookings 1, 2, 3 and 5.
            Lists(o => o.Id, new[] { 1, 2, 3, 4, 5 }, 1, new[] { 1, 2, 3, 5 }, DoOperate.GetAll, DoOperate.GetTopList, DoOperate.GetPage, DoOperate.GetListPage, DoOperate.GetCount, DoOperate.Delete);
            // Lists has deleted id 1 by now; this booking checks the zero hour and padded minutes,
            // and Single checks that it is the only one for that room and day.
            Booking(20261217, 3, 0, 5);
            Assert.Equal("0点00分|0点05分", DoOperate.GetListByRoomAndDateF(20261217, 3).Select(o => o.Department + "|" + o.RoomName).Single());
        }

        [Fact]
        public void BookingRecords()
        {
            Clear("OperateRecord");
            // Rooms alternate 1, 2, 1, 2, only the second record has a different department, and
            // each delete date is one day after the one before.
            var records = new[] { "数学系", "物理系", "数学系", "数学系" }.Select((dep, i) => new OperateRecord { StartTime = 800, EndTime = 900, DateKey = 20261201, RoomID = i % 2 + 1, RoomName = "101", Department = dep, UserID = "t01", UserName = "张老师", DeleteDate = Day.AddDays(i) }).ToList();
            foreach (var record in records) Assert.True(DoOperateRecord.Save(record));
            records[3].UserName = "李老师";
            Assert.True(DoOperateRecord.Save(records[3]));
            Assert.Equal("李老师", DoOperateRecord.GetAll()[3].UserName);
            // Both range ends are inclusive and the time of day counts: Day to two days on gives
            // records 1 and 3, since record 2 belongs to the other department.
            Assert.Equal(new[] { 1, 3 }, DoOperateRecord.GetRecordByDateAndDep("数学系", Day, Day.AddDays(2)).Select(r => r.Id));
            // Starting one hour later drops record 1, stamped at Day itself, and an end three days
            // on takes in record 4.
            Assert.Equal(new[] { 3, 4 }, DoOperateRecord.GetRecordByDateAndDep("数学系", Day.AddHours(1), Day.AddDays(3)).Select(r => r.Id));
            // pid is the RoomID, giving records 1 and 3.
            Lists(r => r.Id, new[] { 1, 2, 3, 4 }, 1, new[] { 1, 3 }, DoOperateRecord.GetAll, DoOperateRecord.GetTopList, DoOperateRecord.GetPage, DoOperateRecord.GetListPage, DoOperateRecord.GetCount, DoOperateRecord.Delete);
        }

        [Fact]
        public void StaffUsers()
        {
            Clear("Users");
            // Users 1 to 3 are in department 1 and user 4 in department 2; only user 1 starts
            // enabled and male, and registration times rise by a day per user.
            var users = new[] { "u1", "u2", "u3", "u4" }.Select((id, i) => new Users { UserID = id, Name = "用户" + i, Password = "pw", Declaring = "", Status = 0, IsMale = i == 0, UserLevel = 1, Enabled = i == 0, RegisterTime = Day.AddDays(i), LastLoginTime = Day, DepID = i < 3 ? 1 : 2, Department = i < 3 ? "数学系" : "物理系" }).ToList();
            foreach (var user in users) Assert.True(DoUsers.Save(user));
            users[0].Enabled = false;
            users[0].UserLevel = 2;
            users[1].Enabled = true;
            Assert.True(DoUsers.Save(users[0]));
            // After these saves users 1 and 3 are disabled and user 2 is enabled, which decides
            // what GetNewUserByDep returns.
            Assert.True(DoUsers.Save(users[1]));
            Users read = DoUsers.GetUsers(1);
            Assert.Equal(new object[] { "u1", "用户0", true, 2, false, Day, 1, "数学系" }, new object[] { read.UserID, read.Name, read.IsMale, read.UserLevel, read.Enabled, read.RegisterTime, read.DepID, read.Department });
            Assert.Equal(new[] { "u1", "u2", "u3" }, DoUsers.GetUserByDep("数学系").Select(u => u.UserID));
            Users newest = DoUsers.GetNewUserByDep("数学系").First();
            // GetNewUserByDep returns only the department's disabled users, newest registration
            // first, so user 3 leads; its DepID is expected as -1, not the stored 1.
            Assert.Equal(new object[] { 3, "u3", "用户2", Day.AddDays(2), -1 }, new object[] { newest.Id, newest.UserID, newest.Name, newest.RegisterTime, newest.DepID });
            Assert.Equal(new[] { "u3", "u1" }, DoUsers.GetNewUserByDep("数学系").Select(u => u.UserID));
            // GetUserByID looks up by the login string UserID, and an unknown one yields Id -1.
            Assert.Equal(4, DoUsers.GetUserByID("u4").Id);
            Assert.Equal(-1, DoUsers.GetUserByID("nobody").Id);
            // pid is the DepID, covering users 1 to 3.
            Lists(u => u.Id, new[] { 1, 2, 3, 4 }, 1, new[] { 1, 2, 3 }, DoUsers.GetAll, DoUsers.GetTopList, DoUsers.GetPage, DoUsers.GetListPage, DoUsers.GetCount, DoUsers.Delete);
        }

        [Fact]
        public void AdminAccounts()
        {
            Clear("ManageUser");
            foreach (string name in new[] { "admin", "root", "guest" })
            {
                var account = new ManageUser { UserName = name, PassWord = name + "!" };
                // ManageUser saves itself, and the accounts get ids 1 to 3 in this order.
                Assert.True(account.Save());
            }
            // The int constructor loads an account by ID and the string constructor loads one by
            // UserName; saving a loaded account updates its row.
            var byId = new ManageUser(2);
            Assert.Equal("root!", byId.PassWord);
            byId.PassWord = "changed";
            Assert.True(byId.Save());
            Assert.Equal(new object[] { 2, "changed" }, new object[] { new ManageUser("root").ID, new ManageUser("root").PassWord });
            Assert.Equal(-1, new ManageUser("nobody").ID);
            // No account has pid 7, yet all ids are expected, so this list page does not filter by
            // pid.
            Lists(m => m.ID, new[] { 1, 2, 3 }, 7, new[] { 1, 2, 3 }, ManageUser.GetAll, ManageUser.GetTopList, ManageUser.GetPage, ManageUser.GetListPage, ManageUser.GetCount, ManageUser.Delete);
        }

        private static T RoundTrip<T>(T message)
        {
            using (var stream = new System.IO.MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(stream, message);
                // Serialize leaves the position at the end, so without rewinding, Deserialize
                // would read no fields.
                stream.Position = 0;
                return ProtoBuf.Serializer.Deserialize<T>(stream);
            }
        }

        [Fact]
        public void WireMessagesRoundTrip()
        {
            // Each message type must keep its text and payload fields through serialization.
            var login = RoundTrip(new LoginResult("ok", "数学系", "张老师"));
            Assert.Equal("ok|数学系|张老师", login.Message + "|" + login.Department + "|" + login.UserName);
            var request = RoundTrip(new ReqOperateRecord(Day, Day.AddDays(7), "数学系"));
            Assert.Equal(new object[] { Day, Day.AddDays(7), "数学系" }, new object[] { request.StartDate, request.EndDate, request.Department });
            Assert.Equal("done", RoundTrip(new ResMessage("done")).Message);
            var deps = RoundTrip(new ResDepList("deps", new List<DepTable> { new DepTable { Id = 3, Department = "物理系" } }));
            Assert.Equal("deps|3|物理系", deps.Message + "|" + deps.DepList.Single().Id + "|" + deps.DepList.Single().Department);
            var room = new ClassRoom { Id = 5, RoomName = "101", DepID = 3, Department = "物理系" };
            // The same room listed twice must come back as two entries.
            var rooms = RoundTrip(new ResRoomList("rooms", new List<ClassRoom> { room, room }));
            Assert.Equal(new[] { "101|3|物理系", "101|3|物理系" }, rooms.ClassRooms.Select(r => r.RoomName + "|" + r.DepID + "|" + r.Department));
            Assert.Equal(5, RoundTrip(new RoomList(new List<ClassRoom> { room })).ClassRooms.Single().Id);
            var config = RoundTrip(new ResRoomConfig("cfg", new ClassRoomConfig { Id = 2, DaySpan = 7, StopTime = 1730, RoomID = 5, RoomName = "101", ModifyDate = Day })).ClassRoomConfig;
            Assert.Equal(new object[] { 2, 7, 1730, 5, "101", Day }, new object[] { config.Id, config.DaySpan, config.StopTime, config.RoomID, config.RoomName, config.ModifyDate });
            var booking = RoundTrip(new ResOperateList("ops", new List<Operate> { new Operate { Id = 9, DateKey = 20261214, UserID = "t01", Comments = "高数", StartTime = 830, EndTime = 1000, RoomID = 5, UpdateTime = Day } })).OperateList.Single();
            Assert.Equal(new object[] { 9, 20261214, "t01", "高数", 830, 1000, 5, Day }, new object[] { booking.Id, booking.DateKey, booking.UserID, booking.Comments, booking.StartTime, booking.EndTime, booking.RoomID, booking.UpdateTime });
            // Every numeric field set to zero must still read zero after the trip.
            var midnight = RoundTrip(new Operate { Id = 0, DateKey = 0, StartTime = 0, EndTime = 0, RoomID = 0 });
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { midnight.Id, midnight.DateKey, midnight.StartTime, midnight.EndTime, midnight.RoomID });
            var record = RoundTrip(new ResOperateRecord("recs", new List<OperateRecord> { new OperateRecord { Id = 4, DateKey = 20261214, UserName = "张老师", DeleteDate = Day } })).OperateRecords.Single();
            Assert.Equal(new object[] { 4, 20261214, "张老师", Day }, new object[] { record.Id, record.DateKey, record.UserName, record.DeleteDate });
            var user = RoundTrip(new ResUserList("users", new List<Users> { new Users { Id = 1, UserID = "u1", Name = "张三", IsMale = true, Enabled = true, UserLevel = 2, RegisterTime = Day, DepID = 3, Department = "物理系" } })).UserList.Single();
            Assert.Equal(new object[] { 1, "u1", "张三", true, true, 2, Day, 3, "物理系" }, new object[] { user.Id, user.UserID, user.Name, user.IsMale, user.Enabled, user.UserLevel, user.RegisterTime, user.DepID, user.Department });
        }
    }
}
