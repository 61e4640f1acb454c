// Stand-in for Mono.Android's Java collection wrappers: managed collections that pass to the Java
// side as one handle of the stand-in JNI table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
    [Register("java/util/ArrayList", DoNotGenerateAcw = true)]
    public class JavaList : Java.Lang.Object, IList
    {
        protected readonly List<object> items = new List<object>();

        public JavaList()
        {
        }

        public JavaList(IEnumerable items)
        {
            foreach (var item in items)
                this.items.Add(item);
        }

        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            object target = JNIEnv.Target(handle);
            // Mono.Android wraps the Java ArrayList in a new JavaList. Here, a target that already
            // is an IList is returned as itself, so the caller shares that object with the Java
            // side.
            return target == null ? null : target as IList ?? new JavaList((IEnumerable)target);
        }

        /// <summary>
        /// Mono.Android copies a list that is not already a JavaList into a new
        /// java.util.ArrayList. Here the handle names the given list itself, so changes on either
        /// side are seen by both.
        /// </summary>
        public static IntPtr ToLocalJniHandle(IList list)
        {
            return list == null ? IntPtr.Zero : JNIEnv.HandleOf(list);
        }

        public object this[int index] { get => items[index]; set => items[index] = value; }
        public bool IsFixedSize => false;
        public bool IsReadOnly => false;
        public int Count => items.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => items;
        public int Add(object value) { items.Add(value); return items.Count - 1; }
        public void Clear() => items.Clear();
        public bool Contains(object value) => items.Contains(value);
        public int IndexOf(object value) => items.IndexOf(value);
        public void Insert(int index, object value) => items.Insert(index, value);
        public void Remove(object value) => items.Remove(value);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    [Register("java/util/ArrayList", DoNotGenerateAcw = true)]
    public class JavaList<T> : JavaList, IList<T>
    {
        public JavaList()
        {
        }

        public JavaList(IEnumerable<T> items) : base(items)
        {
        }

        public static new IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            object target = JNIEnv.Target(handle);
            return target == null ? null : target as IList<T> ?? new JavaList<T>(((IEnumerable)target).Cast<object>().Select(v => (T)JNIEnv.Managed(v, typeof(T))));
        }

        public static IntPtr ToLocalJniHandle(IList<T> list)
        {
            return list == null ? IntPtr.Zero : JNIEnv.HandleOf(list);
        }

        public new T this[int index] { get => (T)items[index]; set => items[index] = value; }
        public void Add(T item) => items.Add(item);
        public bool Contains(T item) => items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => items.Cast<T>().ToList().CopyTo(array, arrayIndex);
        public int IndexOf(T item) => items.IndexOf(item);
        public void Insert(int index, T item) => items.Insert(index, item);
        public bool Remove(T item) => items.Remove(item);
        public new IEnumerator<T> GetEnumerator() => items.Cast<T>().GetEnumerator();
    }

    [Register("java/util/HashSet", DoNotGenerateAcw = true)]
    public class JavaSet<T> : Java.Lang.Object, ICollection<T>
    {
        readonly HashSet<T> items;

        public JavaSet(IEnumerable<T> items)
        {
            this.items = new HashSet<T>(items);
        }

        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            object target = JNIEnv.Target(handle);
            return target == null ? null : target as ICollection<T> ?? new JavaSet<T>(((IEnumerable)target).Cast<object>().Select(v => (T)JNIEnv.Managed(v, typeof(T))));
        }

        public static IntPtr ToLocalJniHandle(ICollection<T> items)
        {
            return items == null ? IntPtr.Zero : JNIEnv.HandleOf(items);
        }

        public int Count => items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => items.Add(item);
        public void Clear() => items.Clear();
        public bool Contains(T item) => items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
        public bool Remove(T item) => items.Remove(item);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>
    /// This class is empty here. Mono.Android's non-generic JavaDictionary implements IDictionary
    /// over a Java HashMap.
    /// </summary>
    [Register("java/util/HashMap", DoNotGenerateAcw = true)]
    public class JavaDictionary : Java.Lang.Object
    {
    }

    [Register("java/util/HashMap", DoNotGenerateAcw = true)]
    public class JavaDictionary<K, V> : JavaDictionary, IDictionary<K, V>
    {
        readonly Dictionary<K, V> items = new Dictionary<K, V>();

        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary)
        {
            return dictionary == null ? IntPtr.Zero : JNIEnv.HandleOf(dictionary);
        }

        public V this[K key] { get => items[key]; set => items[key] = value; }
        public ICollection<K> Keys => items.Keys;
        public ICollection<V> Values => items.Values;
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public void Add(K key, V value) => items.Add(key, value);
        public void Add(KeyValuePair<K, V> item) => items.Add(item.Key, item.Value);
        public void Clear() => items.Clear();
        public bool Contains(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)items).Contains(item);
        public bool ContainsKey(K key) => items.ContainsKey(key);
        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) => ((ICollection<KeyValuePair<K, V>>)items).CopyTo(array, arrayIndex);
        public bool Remove(K key) => items.Remove(key);
        public bool Remove(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)items).Remove(item);
        public bool TryGetValue(K key, out V value) => items.TryGetValue(key, out value);
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
