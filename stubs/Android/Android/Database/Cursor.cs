// Stand-in for Mono.Android's Android.Database.ICursor (and the exceptions a cursor throws): rows that a
// content provider answered with, read with Java's conversions (GetInt of text parses, GetString of a
// number prints it, null reads as 0).
using System;
using Android.Runtime;

namespace Android.Database
{
    /// <summary>
    /// Declares only part of Android's Cursor interface: members such as GetType, Extras, Requery
    /// and the content observer and notification URI methods are left out here.
    /// </summary>
    [Register("android/database/Cursor", "", "Android.Database.ICursorInvoker")]
    public interface ICursor : Java.IO.ICloseable
    {
        int Count { get; }

        int Position { get; }

        int ColumnCount { get; }

        string[] GetColumnNames();

        bool IsClosed { get; }

        bool IsFirst { get; }

        bool IsLast { get; }

        bool IsBeforeFirst { get; }

        bool IsAfterLast { get; }

        int GetColumnIndex(string columnName);

        int GetColumnIndexOrThrow(string columnName);

        string GetColumnName(int columnIndex);

        string GetString(int columnIndex);

        short GetShort(int columnIndex);

        int GetInt(int columnIndex);

        long GetLong(int columnIndex);

        float GetFloat(int columnIndex);

        double GetDouble(int columnIndex);

        byte[] GetBlob(int columnIndex);

        bool IsNull(int columnIndex);

        bool Move(int offset);

        bool MoveToPosition(int position);

        bool MoveToFirst();

        bool MoveToLast();

        bool MoveToNext();

        bool MoveToPrevious();
    }

    [Register("android/database/SQLException", DoNotGenerateAcw = true)]
    public class SQLException : Java.Lang.RuntimeException
    {
        public SQLException()
        {
        }

        public SQLException(string error) : base(error)
        {
        }
    }

    [Register("android/database/CursorIndexOutOfBoundsException", DoNotGenerateAcw = true)]
    public class CursorIndexOutOfBoundsException : Java.Lang.RuntimeException
    {
        public CursorIndexOutOfBoundsException(string desc) : base(desc)
        {
        }

        public CursorIndexOutOfBoundsException(int index, int size) : base("Index " + index + " requested, with a size of " + size)
        {
        }
    }
}
