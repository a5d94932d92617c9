using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace DipolCalculator
{
    /// <summary>
    /// klass serialization/deserialization
    /// </summary>
    public class CPersistenz
    {
        /// <summary>
        /// Static function to serialize an object o
        /// with filepath using binary.
        /// </summary>
        /// <param name="o">Object to save</param>
        /// <param name="pfad">File path</param>
        public static void saveObject(Object o, string pfad)
        {

            FileStream fs = new FileStream(pfad, FileMode.Create, FileAccess.Write, FileShare.None);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                formatter.Serialize(fs, o);
            }
            finally
            {
                fs.Close();
            }
        }
        /// <summary>
        /// Static function to deserialize an object o
        /// with filepath using binary
        /// </summary>
        /// <param name="pfad">File path</param>
        /// <returns>Loaded object</returns>
        public static Object loadObject(string pfad)
        {
            FileStream fs = new FileStream(pfad, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryFormatter formatter = new BinaryFormatter();
            Object o;
            try
            {
                o = formatter.Deserialize(fs);
            }
            finally
            {
                fs.Close();
            }
            return o;
        }
    }
}
