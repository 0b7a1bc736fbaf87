/*
 * Saves and loads objects as binary files with BinaryFormatter, and makes deep copies by
 * serializing to memory and reading back. The parameterless overloads pass a fixed default file
 * name to the filename overloads. The stream and formatter fields are static and shared by every
 * call, and the constructor resets them to null.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Csrs.Common.Services;

namespace Csrs.NonRuleCalculationsModule
{
    public class RuleEngineSerializer
    {
        private static Stream m_stream;
        private static BinaryFormatter m_bFormatter;

        public RuleEngineSerializer()
        {
            m_stream = null;
            m_bFormatter = null;
        }

        private static Object _serializerLock = new Object();
        private static string m_serializeFileName = "RuleEngine.srz";


        public static void SerializeObject<Tvalue>(String filename, Tvalue objectToSerialize)
        {
            lock(_serializerLock)
            {
                // FileMode.Create truncates an existing file, so each save replaces the earlier
                // contents.
                m_stream = File.Open(filename, FileMode.Create);
                m_bFormatter = new BinaryFormatter();
                m_bFormatter.Serialize(m_stream, objectToSerialize);
                m_stream.Close();
            }
        }

        public static void SerializeObject<Tvalue>(Tvalue objectToSerialize)
        {
            SerializeObject<Tvalue>(m_serializeFileName, objectToSerialize);
        }


        public static Tvalue DeSerializeObject<Tvalue>(String filename)
        {
            Tvalue objectToSerialize = default(Tvalue);
            m_stream = File.Open(filename, FileMode.Open);
            // Loading sets a custom Binder on the formatter, which DeepCopy does not.
            m_bFormatter = new BinaryFormatter { Binder = new ProgramTypesBinder() };
            // The cast throws InvalidCastException if the file holds a different type.
            objectToSerialize = (Tvalue)m_bFormatter.Deserialize(m_stream);
            m_stream.Close();
            return objectToSerialize;
        }

        public static Tvalue DeSerializeObject<Tvalue>()
        {
            Tvalue objectToSerialize = default(Tvalue);
            objectToSerialize = DeSerializeObject<Tvalue>(m_serializeFileName);
            return objectToSerialize;
        }

        //DeepCopy
        public static void DeepCopy<T>(ref T objectCopy, T object2Copy)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, object2Copy);
                // Rewinds the stream so Deserialize reads from the start of what was just written.
                ms.Position = 0;
                objectCopy = (T)formatter.Deserialize(ms);
            }
        }
    }
}
