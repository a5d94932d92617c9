/*
 * Writes any object graph to a file with BinaryFormatter and reads one back. Loading passes every
 * type through a binder that accepts only this assembly's types, primitives, string, decimal,
 * DateTime, arrays of accepted types, and System.Collections.Generic types whose arguments are all
 * accepted.
 */
using System;
using System.Linq;
using System.IO;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MultResFinder
{
    public static class CPersistenz
    {
        public static void saveObject(Object o, string pfad)
        {
            // FileMode.Create replaces an existing file, and the finally block closes the stream
            // even if Serialize throws.
            FileStream fs = new FileStream(pfad, FileMode.Create, FileAccess.Write, FileShare.None);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                bf.Serialize(fs, o);
            }
            finally
            {
                fs.Close();
            }
        }

        public static Object loadObject(string pfad)
        {
            FileStream fs = new FileStream(pfad, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new RestrictedBinder();
            Object o;
            try
            {
                o = bf.Deserialize(fs);
            }
            finally
            {
                fs.Close();
            }
            return o;
        }

        private sealed class RestrictedBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A type that cannot be resolved yields null rather than an exception here, and is
                // then rejected like a disallowed type.
                Type t = Type.GetType(typeName + ", " + assemblyName, false);
                if (t == null || !isAllowed(t))
                    throw new SerializationException("Type not allowed: " + typeName);
                return t;
            }

            private static bool isAllowed(Type t)
            {
                if (t.IsArray)
                    return isAllowed(t.GetElementType());
                if (t.Assembly == typeof(CPersistenz).Assembly)
                    return true;
                if (t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime))
                    return true;
                // Each generic argument is checked recursively, so List<CResRow> passes but a list
                // of an outside type does not.
                if (t.IsGenericType && t.Namespace == "System.Collections.Generic")
                    return t.GetGenericArguments().All(isAllowed);
                return false;
            }
        }
    }
}
