// Stand-in helper: the cursor the stand-in providers answer with (rows read into memory), and Java's
// conversions of the values SQLite holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Database;

namespace StandIn.Providers
{
    /// <summary>Java's views of a stored value (long, double, string, bool, byte[] or null).</summary>
    static class JavaValues
    {
        public static string ToJavaString(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return null;
                case string s:
                    return s;
                case bool b:
                    return b ? "true" : "false";
                case double d:
                    return DoubleToString(d);
                case float f:
                    return DoubleToString(f);
                case byte[] bytes:
                    return Convert.ToBase64String(bytes);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        static string DoubleToString(double d)
        {
            if (double.IsNaN(d))
                return "NaN";
            if (double.IsInfinity(d))
                return d > 0 ? "Infinity" : "-Infinity";
            // Java's Double.toString switches to exponent form below 0.001 and from ten million up
            // (1.0E7, 1.0E-4), while .NET's round-trip form writes 10000000 here, which becomes
            // 10000000.0, and 0.0001 stays 0.0001, so very large and very small doubles read as
            // strings differ from Java's text.
            string text = d.ToString("R", CultureInfo.InvariantCulture);
            if (text.IndexOf('.') < 0 && text.IndexOf('E') < 0)
                text += ".0";
            return text;
        }

        public static long? ToLong(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return null;
                case bool b:
                    return b ? 1 : 0;
                case string s:
                    if (long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long n))
                        return n;
                    if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                        return (long)d;
                    return 0;
                case double d2:
                    return (long)d2;
                case float f:
                    return (long)f;
                case byte[] _:
                    return 0;
                default:
                    return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
        }

        public static double? ToDouble(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return null;
                case bool b:
                    return b ? 1 : 0;
                case string s:
                    return double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
                case byte[] _:
                    return 0;
                default:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The value as SQLite stores it: booleans as 1/0, small integers widened.</summary>
        public static object ToSql(object value)
        {
            switch (value)
            {
                case null:
                    return DBNull.Value;
                case bool b:
                    return b ? 1L : 0L;
                case sbyte sb:
                    return (long)sb;
                case short sh:
                    return (long)sh;
                case int i:
                    return (long)i;
                case float f:
                    return (double)f;
                default:
                    return value;
            }
        }
    }

    /// <summary>A cursor over rows held in memory (what a provider's query read).</summary>
    public sealed class RowsCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows;
        int position = -1;
        bool closed;

        public RowsCursor(string[] columns, List<object[]> rows)
        {
            this.columns = columns;
            this.rows = rows;
        }

        public int Count => rows.Count;

        public int Position => position;

        public int ColumnCount => columns.Length;

        public string[] GetColumnNames()
        {
            return (string[])columns.Clone();
        }

        public bool IsClosed => closed;

        public bool IsFirst => position == 0 && rows.Count > 0;

        public bool IsLast => rows.Count > 0 && position == rows.Count - 1;

        public bool IsBeforeFirst => rows.Count == 0 || position == -1;

        public bool IsAfterLast => rows.Count == 0 || position == rows.Count;

        public void Close()
        {
            closed = true;
        }

        /// <summary>The index of a column (the last one of that name, as SQLite's cursor finds it), -1 if absent.</summary>
        public int GetColumnIndex(string columnName)
        {
            int dot = columnName.LastIndexOf('.');
            string name = dot >= 0 ? columnName.Substring(dot + 1) : columnName;
            for (int i = 0; i < columns.Length; i++)
            {
                if (string.Equals(columns[i], name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public int GetColumnIndexOrThrow(string columnName)
        {
            int index = GetColumnIndex(columnName);
            if (index < 0)
                throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
            return index;
        }

        public string GetColumnName(int columnIndex)
        {
            return columns[columnIndex];
        }

        object Value(int columnIndex)
        {
            if (closed)
                throw new Java.Lang.IllegalStateException("attempt to re-open an already-closed object");
            if (position < 0 || position >= rows.Count)
                throw new CursorIndexOutOfBoundsException(position, rows.Count);
            if (columnIndex < 0 || columnIndex >= columns.Length)
                throw new Java.Lang.IllegalStateException("Couldn't read row " + position + ", col " + columnIndex + " from CursorWindow.  Make sure the Cursor is initialized correctly before accessing data from it.");
            return rows[position][columnIndex];
        }

        public string GetString(int columnIndex)
        {
            return JavaValues.ToJavaString(Value(columnIndex));
        }

        public short GetShort(int columnIndex)
        {
            return (short)GetLong(columnIndex);
        }

        public int GetInt(int columnIndex)
        {
            return (int)GetLong(columnIndex);
        }

        public long GetLong(int columnIndex)
        {
            return JavaValues.ToLong(Value(columnIndex)) ?? 0;
        }

        public float GetFloat(int columnIndex)
        {
            return (float)GetDouble(columnIndex);
        }

        public double GetDouble(int columnIndex)
        {
            return JavaValues.ToDouble(Value(columnIndex)) ?? 0;
        }

        public byte[] GetBlob(int columnIndex)
        {
            object value = Value(columnIndex);
            if (value == null || value is DBNull)
                return null;
            if (value is byte[] bytes)
                return bytes;
            return System.Text.Encoding.UTF8.GetBytes(JavaValues.ToJavaString(value) + "\0");
        }

        public bool IsNull(int columnIndex)
        {
            object value = Value(columnIndex);
            return value == null || value is DBNull;
        }

        public bool Move(int offset)
        {
            return MoveToPosition(position + offset);
        }

        public bool MoveToPosition(int newPosition)
        {
            if (newPosition >= rows.Count)
            {
                position = rows.Count;
                return false;
            }
            if (newPosition < 0)
            {
                position = -1;
                return false;
            }
            position = newPosition;
            return true;
        }

        public bool MoveToFirst()
        {
            return MoveToPosition(0);
        }

        public bool MoveToLast()
        {
            return MoveToPosition(rows.Count - 1);
        }

        public bool MoveToNext()
        {
            return MoveToPosition(position + 1);
        }

        public bool MoveToPrevious()
        {
            return MoveToPosition(position - 1);
        }
    }
}
