// Stand-in helper: the SQLite file (providers.db in the device data folder) behind the stand-in content
// providers, and the plain SQL they run for the app: its projection, selection with `?` arguments and
// sort order against a table or view named after the provider path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Android.Content;
using Microsoft.Data.Sqlite;

namespace StandIn.Providers
{
    static class ProviderStore
    {
        static readonly object gate = new object();
        static string preparedPath;

        public static string PathNow => Path.Combine(DeviceState.DataDir, "providers.db");

        /// <summary>Runs work on an open connection to the device's store (one caller at a time).</summary>
        public static T Run<T>(Func<SqliteConnection, T> work)
        {
            lock (gate)
            {
                string path = PathNow;
                bool fresh = preparedPath != path || !File.Exists(path);
                using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString()))
                {
                    connection.Open();
                    connection.CreateFunction("PHONE_NUMBERS_EQUAL", (string a, string b) => ContactsProvider.PhoneNumbersEqual(a, b));
                    if (fresh)
                    {
                        Prepare(connection);
                        preparedPath = path;
                    }
                    try
                    {
                        return work(connection);
                    }
                    catch (SqliteException e)
                    {
                        // SQLite errors surface as a plain Android.Database.SQLException carrying
                        // only the message, not as Android's SQLiteException subclass, so handlers
                        // that catch SQLiteException miss them.
                        throw new Android.Database.SQLException(e.Message);
                    }
                }
            }
        }

        static void Prepare(SqliteConnection connection)
        {
            Execute(connection, "CREATE TABLE IF NOT EXISTS _device (name TEXT PRIMARY KEY, value TEXT)");
            Execute(connection, "CREATE TABLE IF NOT EXISTS secure (_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT UNIQUE, value TEXT)");
            CalendarProvider.CreateSchema(connection);
            ContactsProvider.CreateSchema(connection);
            if (Scalar(connection, "SELECT value FROM _device WHERE name = 'seeded'") == null)
            {
                var random = new Random();
                var bytes = new byte[8];
                random.NextBytes(bytes);
                Execute(connection, "INSERT OR REPLACE INTO secure (name, value) VALUES ('android_id', @p1)", Convert.ToHexString(bytes).ToLowerInvariant());
                CalendarProvider.Seed(connection);
                Execute(connection, "INSERT INTO _device (name, value) VALUES ('seeded', '1')");
            }
        }

        public static int Execute(SqliteConnection connection, string sql, params object[] args)
        {
            using (var command = Command(connection, sql, args))
                return command.ExecuteNonQuery();
        }

        public static object Scalar(SqliteConnection connection, string sql, params object[] args)
        {
            using (var command = Command(connection, sql, args))
            {
                object value = command.ExecuteScalar();
                return value is DBNull ? null : value;
            }
        }

        /// <summary>A command whose parameters @p1, @p2 ... take args in order.</summary>
        public static SqliteCommand Command(SqliteConnection connection, string sql, IList<object> args)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            if (args != null)
            {
                for (int i = 0; i < args.Count; i++)
                    command.Parameters.AddWithValue("@p" + (i + 1), JavaValues.ToSql(args[i]));
            }
            return command;
        }

        /// <summary>Rewrites the app's bare `?` placeholders (outside quotes) as @pN, numbering from first.</summary>
        public static string NumberPlaceholders(string sql, ref int next)
        {
            if (string.IsNullOrEmpty(sql))
                return sql;
            var text = new StringBuilder();
            char quote = '\0';
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (quote != '\0')
                {
                    text.Append(c);
                    if (c == quote)
                        quote = '\0';
                    continue;
                }
                if (c == '\'' || c == '"' || c == '`')
                {
                    quote = c;
                    text.Append(c);
                    continue;
                }
                if (c == '?' && (i + 1 >= sql.Length || !char.IsDigit(sql[i + 1])))
                {
                    text.Append("@p").Append(next++);
                    continue;
                }
                text.Append(c);
            }
            return text.ToString();
        }

        /// <summary>A projection item as SQL: a plain column name is quoted (so "end" and "begin" read as columns).</summary>
        static string ProjectionItem(string item)
        {
            string trimmed = item.Trim();
            foreach (char c in trimmed)
            {
                if (!char.IsAsciiLetterOrDigit(c) && c != '_')
                    return item;
            }
            return "\"" + trimmed + "\"";
        }

        /// <summary>
        /// SELECT projection FROM source WHERE (fixed) AND (selection) ORDER BY sort, read into a cursor. The
        /// fixed condition names its arguments @f1, @f2 ...; the selection's `?` take selectionArgs.
        /// </summary>
        public static RowsCursor Select(SqliteConnection connection, string source, string[] projection, string fixedWhere, IList<object> fixedArgs,
            string selection, string[] selectionArgs, string sortOrder, string defaultSort)
        {
            var args = new List<object>();
            string where = Where(fixedWhere, fixedArgs, selection, selectionArgs, args);
            var sql = new StringBuilder("SELECT ");
            if (projection == null || projection.Length == 0)
            {
                sql.Append('*');
            }
            else
            {
                for (int i = 0; i < projection.Length; i++)
                {
                    if (i > 0)
                        sql.Append(", ");
                    sql.Append(ProjectionItem(projection[i]));
                }
            }
            sql.Append(" FROM ").Append(source);
            if (!string.IsNullOrEmpty(where))
                sql.Append(" WHERE ").Append(where);
            string sort = string.IsNullOrWhiteSpace(sortOrder) ? defaultSort : sortOrder;
            if (!string.IsNullOrWhiteSpace(sort))
                sql.Append(" ORDER BY ").Append(sort);
            using (var command = Command(connection, sql.ToString(), args))
            using (var reader = command.ExecuteReader())
            {
                var columns = new string[reader.FieldCount];
                for (int i = 0; i < columns.Length; i++)
                    columns[i] = reader.GetName(i);
                var rows = new List<object[]>();
                while (reader.Read())
                {
                    var row = new object[columns.Length];
                    for (int i = 0; i < row.Length; i++)
                        row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
                return new RowsCursor(columns, rows);
            }
        }

        /// <summary>INSERT INTO table (the values' keys) VALUES (...); answers the new row id.</summary>
        public static long Insert(SqliteConnection connection, string table, ContentValues values)
        {
            var names = new List<string>();
            var args = new List<object>();
            var marks = new List<string>();
            if (values != null)
            {
                foreach (var pair in values.Entries)
                {
                    names.Add("\"" + pair.Key + "\"");
                    args.Add(pair.Value);
                    marks.Add("@p" + args.Count);
                }
            }
            string sql = names.Count == 0
                ? "INSERT INTO " + table + " DEFAULT VALUES"
                : "INSERT INTO " + table + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", marks) + ")";
            using (var command = Command(connection, sql, args))
                command.ExecuteNonQuery();
            return (long)Scalar(connection, "SELECT last_insert_rowid()");
        }

        /// <summary>UPDATE table SET (values) WHERE (fixed) AND (selection); answers the number of rows changed.</summary>
        public static int Update(SqliteConnection connection, string table, ContentValues values, string fixedWhere, IList<object> fixedArgs,
            string selection, string[] selectionArgs)
        {
            // Null or empty values answer 0 here and run nothing, where Android's
            // SQLiteDatabase.update throws IllegalArgumentException for empty values.
            if (values == null || values.Size() == 0)
                return 0;
            var args = new List<object>();
            var sets = new List<string>();
            foreach (var pair in values.Entries)
            {
                args.Add(pair.Value);
                sets.Add("\"" + pair.Key + "\" = @p" + args.Count);
            }
            string where = Where(fixedWhere, fixedArgs, selection, selectionArgs, args);
            string sql = "UPDATE " + table + " SET " + string.Join(", ", sets) + (where.Length > 0 ? " WHERE " + where : "");
            using (var command = Command(connection, sql, args))
                return command.ExecuteNonQuery();
        }

        public static int Delete(SqliteConnection connection, string table, string fixedWhere, IList<object> fixedArgs, string selection, string[] selectionArgs)
        {
            var args = new List<object>();
            string where = Where(fixedWhere, fixedArgs, selection, selectionArgs, args);
            string sql = "DELETE FROM " + table + (where.Length > 0 ? " WHERE " + where : "");
            using (var command = Command(connection, sql, args))
                return command.ExecuteNonQuery();
        }

        /// <summary>The ids of the rows a condition picks (to act on their dependants).</summary>
        public static List<long> Ids(SqliteConnection connection, string table, string fixedWhere, IList<object> fixedArgs, string selection, string[] selectionArgs)
        {
            var args = new List<object>();
            string where = Where(fixedWhere, fixedArgs, selection, selectionArgs, args);
            var ids = new List<long>();
            using (var command = Command(connection, "SELECT _id FROM " + table + (where.Length > 0 ? " WHERE " + where : ""), args))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    ids.Add(reader.GetInt64(0));
            }
            return ids;
        }

        static string Where(string fixedWhere, IList<object> fixedArgs, string selection, string[] selectionArgs, List<object> args)
        {
            string where = "";
            if (!string.IsNullOrEmpty(fixedWhere))
            {
                int shift = args.Count;
                string text = fixedWhere;
                if (fixedArgs != null)
                {
                    for (int i = fixedArgs.Count; i >= 1; i--)
                        text = text.Replace("@f" + i, "@p" + (shift + i));
                    args.AddRange(fixedArgs);
                }
                where = "(" + text + ")";
            }
            if (!string.IsNullOrWhiteSpace(selection))
            {
                int next = args.Count + 1;
                string own = "(" + NumberPlaceholders(selection, ref next) + ")";
                where = where.Length == 0 ? own : where + " AND " + own;
                if (selectionArgs != null)
                    args.AddRange(selectionArgs);
            }
            return where;
        }
    }
}
