// Stand-in for Mono.Android's Java.Interop.TypeManager: the Java-to-managed type map that each
// binding assembly's __TypeRegistrations hands in per Java package.
using System;
using System.Collections.Generic;

namespace Java.Interop
{
    public static class TypeManager
    {
        static readonly Dictionary<string, List<Converter<string, Type>>> packages = new Dictionary<string, List<Converter<string, Type>>>();

        /// <summary>
        /// There are no null or length checks here: a lookups array shorter than packages throws
        /// IndexOutOfRangeException, and a longer one has its extra entries ignored, whereas
        /// Mono.Android throws ArgumentException when the two lengths differ.
        /// </summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            lock (TypeManager.packages)
            {
                for (int i = 0; i < packages.Length; i++)
                {
                    if (!TypeManager.packages.TryGetValue(packages[i], out var list))
                        TypeManager.packages[packages[i]] = list = new List<Converter<string, Type>>();
                    list.Add(lookups[i]);
                }
            }
        }

        /// <summary>The managed name that "JavaName:ManagedName" entries give a Java class, or null.</summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
            {
                int colon = mapping.IndexOf(':');
                if (colon == javaType.Length && string.CompareOrdinal(mapping, 0, javaType, 0, colon) == 0)
                    return mapping.Substring(colon + 1);
            }
            return null;
        }

        /// <summary>The managed type registered for a JNI class name (a/b/C$D), or null.</summary>
        public static Type GetJavaToManagedType(string javaType)
        {
            int slash = javaType.LastIndexOf('/');
            string package = slash < 0 ? "" : javaType.Substring(0, slash);
            List<Converter<string, Type>> lookups;
            lock (packages)
            {
                if (!packages.TryGetValue(package, out lookups))
                    return null;
                lookups = new List<Converter<string, Type>>(lookups);
            }
            foreach (var lookup in lookups)
            {
                var type = lookup(javaType);
                if (type != null)
                    return type;
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
