// Stand-in for the JVM's class table: the "Java side" of the bindings is plain C# classes marked
// [JavaClass("jni/Name")], with methods, fields and properties under their Java names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace StandIn.JavaSide
{
    /// <summary>
    /// Finds the C# classes marked with this attribute by scanning each loaded assembly once, keys
    /// them by their Java name, and resolves method and field ids to C# members by matching JNI
    /// descriptors against parameter types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public sealed class JavaClass
    {
        static readonly object gate = new object();
        static readonly Dictionary<string, JavaClass> byName = new Dictionary<string, JavaClass>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        readonly Dictionary<string, JavaMember> members = new Dictionary<string, JavaMember>();

        JavaClass(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }
        public Type Type { get; }

        public static JavaClass ForName(string name)
        {
            lock (gate)
            {
                if (byName.TryGetValue(name, out JavaClass found))
                    return found;
                Scan();
                if (byName.TryGetValue(name, out found))
                    return found;
            }
            throw new TypeLoadException("no Java class " + name);
        }

        /// <summary>The Java-side class of a Java-side object's C# type (or of its nearest registered base).</summary>
        public static JavaClass ForType(Type type)
        {
            lock (gate)
            {
                Scan();
                for (; type != null; type = type.BaseType)
                {
                    var found = byName.Values.FirstOrDefault(c => c.Type == type);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>The Java class a managed binding type (or its nearest bound base) is registered under.</summary>
        public static JavaClass ForManagedType(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                var register = type.GetCustomAttribute<RegisterAttribute>(false);
                if (register == null)
                    continue;
                lock (gate)
                {
                    Scan();
                    if (byName.TryGetValue(register.Name, out JavaClass found))
                        return found;
                }
            }
            throw new TypeLoadException("no Java class " + type.FullName);
        }

        static void Scan()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!scanned.Add(assembly) || assembly.IsDynamic)
                    continue;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types)
                {
                    var attribute = type.GetCustomAttribute<JavaClassAttribute>(false);
                    if (attribute != null)
                        byName[attribute.Name] = new JavaClass(attribute.Name, type);
                }
            }
        }

        public JavaMember Method(string name, string signature, bool isStatic)
        {
            lock (members)
            {
                string key = (isStatic ? "static " : "") + name + signature;
                if (members.TryGetValue(key, out JavaMember member))
                    return member;
                var parameters = JavaMember.ParameterDescriptors(signature);
                var flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
                IEnumerable<MethodBase> candidates = name == "<init>"
                    ? Type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    : Type.GetMethods(flags).Where(m => m.Name == name);
                var match = candidates.FirstOrDefault(m => JavaMember.Fits(m.GetParameters(), parameters));
                if (match == null)
                    throw new MissingMethodException(Name, name + signature);
                member = new JavaMember(match, parameters);
                members[key] = member;
                return member;
            }
        }

        public JavaMember Field(string name, string signature, bool isStatic)
        {
            lock (members)
            {
                // Field ids are cached by name alone and the signature is never checked, so a
                // static and an instance lookup of the same name share one entry; JNI resolves
                // GetFieldID and GetStaticFieldID separately and checks the field's type.
                string key = "field " + name;
                if (members.TryGetValue(key, out JavaMember member))
                    return member;
                var flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
                MemberInfo match = (MemberInfo)Type.GetField(name, flags) ?? Type.GetProperty(name, flags);
                if (match == null)
                    throw new MissingFieldException(Name, name);
                member = new JavaMember(match, new string[0]);
                members[key] = member;
                return member;
            }
        }
    }

    /// <summary>A method, constructor or field id: the C# member and the Java descriptors of its parameters.</summary>
    public sealed class JavaMember
    {
        readonly string[] descriptors;

        internal JavaMember(MemberInfo member, string[] descriptors)
        {
            Member = member;
            this.descriptors = descriptors;
        }

        public MemberInfo Member { get; }
        public int ParameterCount => descriptors.Length;

        public object[] Arguments(JValue[] args)
        {
            var parameters = ((MethodBase)Member).GetParameters();
            var values = new object[parameters.Length];
            for (int i = 0; i < values.Length; i++)
            {
                var type = parameters[i].ParameterType;
                switch (descriptors[i][0])
                {
                    case 'Z': values[i] = args[i].Primitive != 0; break;
                    case 'I': values[i] = (int)args[i].Primitive; break;
                    case 'J': values[i] = args[i].Primitive; break;
                    case 'D': values[i] = args[i].Real; break;
                    default: values[i] = JNIEnv.Managed(JNIEnv.Target(args[i].Handle), type); break;
                }
            }
            return values;
        }

        public object Get(object self)
        {
            return Member is FieldInfo field ? field.GetValue(self) : ((PropertyInfo)Member).GetValue(self);
        }

        public void Set(object self, object value)
        {
            if (Member is FieldInfo field)
                field.SetValue(self, JNIEnv.Managed(value, field.FieldType));
            else
                ((PropertyInfo)Member).SetValue(self, JNIEnv.Managed(value, ((PropertyInfo)Member).PropertyType));
        }

        internal static string[] ParameterDescriptors(string signature)
        {
            var result = new List<string>();
            int i = signature.IndexOf('(') + 1;
            while (signature[i] != ')')
            {
                int start = i;
                while (signature[i] == '[')
                    i++;
                i = signature[i] == 'L' ? signature.IndexOf(';', i) + 1 : i + 1;
                result.Add(signature.Substring(start, i - start));
            }
            return result.ToArray();
        }

        internal static bool Fits(ParameterInfo[] parameters, string[] descriptors)
        {
            if (parameters.Length != descriptors.Length)
                return false;
            for (int i = 0; i < parameters.Length; i++)
            {
                var type = parameters[i].ParameterType;
                // Only the Z, I, J and D primitive descriptors are matched here. B, C, S and F
                // fall to the reference case, which rejects value types, so methods taking byte,
                // char, short or float are never found, although JNI supports all eight primitive
                // types.
                bool fits = descriptors[i] switch
                {
                    "Z" => type == typeof(bool),
                    "I" => type == typeof(int),
                    "J" => type == typeof(long),
                    "D" => type == typeof(double),
                    "Ljava/lang/String;" => type == typeof(string),
                    _ => !type.IsValueType && type != typeof(string),
                };
                if (!fits)
                    return false;
            }
            return true;
        }
    }
}
