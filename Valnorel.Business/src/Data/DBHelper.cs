using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace Valnorel.Data
{
    /// <summary>
    /// Holds the PostgreSQL connection and runs the commands of the DB classes. Values are always
    /// sent as parameters @p0, @p1, ... in the order given; table and column names come only from
    /// the DB classes themselves.
    /// </summary>
    internal static class DBHelper
    {
        private static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["Valnorel"].ConnectionString; }
        }

        private static NpgsqlCommand CreateCommand(NpgsqlConnection connection, string sql, object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// The reader comes back open, and closing it closes its connection.
        /// </summary>
        public static IDataReader ExecuteReader(string sql, params object[] values)
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConnectionString);
            try
            {
                connection.Open();
                return CreateCommand(connection, sql, values).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public static object ExecuteScalar(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                return CreateCommand(connection, sql, values).ExecuteScalar();
            }
        }

        public static int ExecuteNonQuery(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                return CreateCommand(connection, sql, values).ExecuteNonQuery();
            }
        }

        public static IDataReader GetOne(string table, int id)
        {
            return ExecuteReader("SELECT * FROM " + table + " WHERE Id = @p0", id);
        }

        /// <summary>
        /// Inserts one row with the values in the order of columns and returns its new Id.
        /// </summary>
        public static int Create(string table, string columns, params object[] values)
        {
            string[] names = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                names[i] = "@p" + i;
            }
            return Convert.ToInt32(ExecuteScalar("INSERT INTO " + table + " (" + columns + ") VALUES (" + string.Join(", ", names) + ") RETURNING Id", values));
        }

        /// <summary>
        /// Sets the columns of the row with this Id to the values, in the order of columns.
        /// </summary>
        public static bool Update(string table, int id, string columns, params object[] values)
        {
            string[] names = columns.Split(',');
            object[] all = new object[values.Length + 1];
            all[0] = id;
            for (int i = 0; i < values.Length; i++)
            {
                names[i] = names[i].Trim() + " = @p" + (i + 1);
                all[i + 1] = values[i];
            }
            return ExecuteNonQuery("UPDATE " + table + " SET " + string.Join(", ", names) + " WHERE Id = @p0", all) > 0;
        }

        public static bool Delete(string table, int id)
        {
            return ExecuteNonQuery("DELETE FROM " + table + " WHERE Id = @p0", id) > 0;
        }

        public static int GetCount(string table)
        {
            return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM " + table));
        }

        public static IDataReader GetTopList(string table, int count)
        {
            return ExecuteReader("SELECT * FROM " + table + " ORDER BY Id LIMIT @p0", count);
        }

        public static IDataReader GetAll(string table)
        {
            return ExecuteReader("SELECT * FROM " + table + " ORDER BY Id");
        }

        /// <summary>
        /// Page pageNumber (from 1) of the rows that filter keeps, by Id; itemCount is the count of
        /// all those rows. filter is empty or a WHERE clause over filterValues.
        /// </summary>
        public static IDataReader GetPage(string table, string filter, int pageNumber, int pageSize, out int itemCount, params object[] filterValues)
        {
            itemCount = Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM " + table + filter, filterValues));
            int n = filterValues.Length;
            object[] values = new object[n + 2];
            filterValues.CopyTo(values, 0);
            values[n] = pageSize;
            values[n + 1] = (pageNumber - 1) * pageSize;
            return ExecuteReader("SELECT * FROM " + table + filter + " ORDER BY Id LIMIT @p" + n + " OFFSET @p" + (n + 1), values);
        }
    }
}
