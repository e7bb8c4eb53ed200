// Stand-in for the NightWolf.Sonar record mapper, which no package registry serves: SQL on MariaDB
// through MySqlConnector, with only the members that the program calls. A record's table is named
// by its [Table] attribute; its columns are its public settable properties of value or string
// type, by name; its key is ID. Every value goes into the SQL it builds as a parameter.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using MySqlConnector;

namespace NightWolf.Sonar
{
    public abstract class SonarRecord
    {
        private static string _connectionString;

        /// <summary>
        /// Keeps the connection string and opens one connection, so that a wrong one fails here.
        /// </summary>
        public static void Connect(string connectionString)
        {
            _connectionString = connectionString;
            using (Open()) { }
        }

        public static List<T> FindAll<T>() where T : SonarRecord, new()
        {
            return Query<T>("SELECT * FROM " + Table(typeof(T)));
        }

        /// <summary>
        /// The first row for which the given SQL condition holds, or null. The condition names the
        /// values as @0, @1 and so on.
        /// </summary>
        public static T FindFirst<T>(string where, params object[] values) where T : SonarRecord, new()
        {
            return Query<T>("SELECT * FROM " + Table(typeof(T)) + " WHERE " + where + " LIMIT 1", values).FirstOrDefault();
        }

        public void Insert()
        {
            var columns = Columns(GetType());
            Execute("INSERT INTO " + Table(GetType()) + " (" + string.Join(",", columns.Select(c => c.Name)) + ") VALUES ("
                + string.Join(",", columns.Select(c => "@" + c.Name)) + ")", columns);
        }

        public void Update()
        {
            var columns = Columns(GetType());
            Execute("UPDATE " + Table(GetType()) + " SET " + string.Join(",", columns.Select(c => c.Name + "=@" + c.Name)) + " WHERE ID=@ID", columns);
        }

        public void Delete()
        {
            Execute("DELETE FROM " + Table(GetType()) + " WHERE ID=@ID", Columns(GetType()));
        }

        private static MySqlConnection Open()
        {
            var connection = new MySqlConnection(_connectionString);
            connection.Open();
            return connection;
        }

        private static string Table(Type type)
        {
            return type.GetCustomAttribute<TableAttribute>().Name;
        }

        private static List<PropertyInfo> Columns(Type type)
        {
            return type.GetProperties().Where(p => p.SetMethod != null && p.SetMethod.IsPublic
                && (p.PropertyType.IsValueType || p.PropertyType == typeof(string))).ToList();
        }

        private void Execute(string sql, List<PropertyInfo> columns)
        {
            using (var connection = Open())
            using (var command = new MySqlCommand(sql, connection))
            {
                columns.ForEach(c => command.Parameters.AddWithValue("@" + c.Name, c.GetValue(this)));
                command.ExecuteNonQuery();
            }
        }

        private static List<T> Query<T>(string sql, params object[] values) where T : SonarRecord, new()
        {
            var columns = Columns(typeof(T));
            var records = new List<T>();
            using (var connection = Open())
            using (var command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@" + i, values[i]);
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var record = new T();
                    foreach (var column in columns)
                    {
                        var value = reader[column.Name];
                        if (value != DBNull.Value)
                            column.SetValue(record, Convert.ChangeType(value, column.PropertyType));
                    }
                    records.Add(record);
                }
            }
            return records;
        }
    }
}
