/*
 * Reads a text file of whitespace-separated name/value pairs into one static dictionary keyed by
 * (section, name), then serves typed lookups from it and appends trace lines to a log file. Call
 * BufferData before any GetData method, since the getters read the shared dictionary that only
 * BufferData creates. Each getter returns an empty or zero value and logs a message when the pair
 * is missing. A single shared stopwatch times code between StartStopWatch and EndStopWatch, and
 * its result is logged even when tracing is off.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;


namespace Csrs.NonRuleCalculationsModule
{
    public class FileOPeration
    {
        public FileOPeration()
        {
        }

        //Contains file name to read input value
        public static readonly string m_fileName = "../Tester/Csrs.RuleEngineModule.Test/TestData/CSRSFile.txt";
        public static readonly string m_logFileName = "../Tester/Csrs.RuleEngineModule.Test/TestData/LogFile.log";
        /// <summary>
        /// Keyed by (section token, name token), for example ("#A", "x"); it stays null until the
        /// first BufferData call.
        /// </summary>
        private static ConcurrentDictionary<System.Tuple<string, string>, String> m_FileBuffer = null;
        /// <summary>
        /// The two-argument and one-argument AppendAllText overloads write only while this flag is
        /// true.
        /// </summary>
        private static bool m_traceFlag = false;
        /// <summary>
        /// Shared by every caller, so nested or overlapping timings interfere with each other.
        /// </summary>
        private static Stopwatch stopWatch = new Stopwatch();
        public static void AppendAllText(string logFileName, string log)
        {
           if (m_traceFlag == true)
            {
               File.AppendAllText(logFileName, log);
            }
        }
        public static void AppendAllText(string log)
        {
            if (m_traceFlag == true)
            {
                File.AppendAllText(m_logFileName, log);
            }
        }
        /// <summary>
        /// The caller's flag decides here, so this overload can log even when m_traceFlag is false.
        /// </summary>
        public static void AppendAllText(string logFileName, string log, bool traceFlag)
        {
            if (traceFlag == true)
            {
                File.AppendAllText(logFileName, log);
            }
        }
        public static void BufferData(string fileName)
        {
            BufferData(fileName, false);
        }

        /// <summary>
        /// The first call creates the dictionary and reads the file; later calls read another file
        /// only when isAppend is true, and otherwise do nothing.
        /// </summary>
        public static void BufferData(string fileName, bool isAppend)
        {
            if (m_FileBuffer == null)
            {
                m_FileBuffer = new ConcurrentDictionary<Tuple<string, string>, String>();
                BufferInputData(fileName);
                return;
            }
            
            if (isAppend == true)
            {
                BufferInputData(fileName);
            }
        }

        public static void BufferInputData(string fileName)
        {
            // Pairs that appear before any "#" token are stored under section "NULL"; the section
            // restarts at "NULL" for each file read.
            string section = "NULL";
            string[] sw = File.ReadAllLines(fileName);
            foreach (string data in sw)
            {
                string rplData = data.Replace('\t', ' ');
                string[] items = rplData.Split(' ');
                ArrayList keyValueList = new ArrayList();
                foreach (string item in items)
                {
                    string name = item.Trim();

                    // A token starting with "//" ends the line, so "k 3 // note" stores only k =
                    // 3.
                    if (name.StartsWith("//"))
                    {
                        break;
                    }

                    if (string.IsNullOrEmpty(name))
                        continue;

                    // The section is applied after the whole line is scanned, so every pair on the
                    // line uses the last "#" token on that line.
                    if (name.StartsWith("#"))
                    {
                        section = name;
                        continue;
                    }
                    keyValueList.Add(name);
                }

                // Tokens are paired in order, so "a 1 b 2 c" stores a = 1 and b = 2 and drops the
                // odd token c.
                for (int i = 0; i + 1 < keyValueList.Count; i = i + 2)
                {
                    string key1 = keyValueList[i] as String;
                    string key2 = keyValueList[i+1] as String;

                    // TryAdd keeps the first value for a repeated (section, name), so later
                    // duplicates and appended files cannot overwrite it.
                    m_FileBuffer.TryAdd(new Tuple<string, string>(section, (keyValueList[i]) as string), (keyValueList[i + 1]) as string);

                    string log = string.Format("MCSRS0001 : Added to Dictiionary: {0} , {1} Value: {2}\r\n", section,key1, key2);
                    FileOPeration.AppendAllText(m_logFileName, log);
                }

             }
        }

        public static string GetDataString(string key1, string key2)
        {
            string stData = "";
            // Throws NullReferenceException if BufferData has not yet created the dictionary.
            if (m_FileBuffer.ContainsKey(new Tuple<string, string>(key1, key2)) == true)
            {
                stData = m_FileBuffer[new Tuple<string, string>(key1, key2)];
            }
            else
            {
                string log = string.Format("ECSRS0001 : Key not found: {0} , {1} \r\n", key1, key2);
                FileOPeration.AppendAllText(m_logFileName, log);
            }
            return stData;
        }
        public static double GetDataDouble(string key1, string key2)
        {
            double stData = 0.0;
            if (m_FileBuffer.ContainsKey(new Tuple<string, string>(key1, key2)) == true)
            {
                string data = m_FileBuffer[new Tuple<string, string>(key1, key2)];
                // Parsing uses the current culture and throws FormatException on text that is not
                // a number.
                stData = Convert.ToDouble(data);
            }
            else
            {
                string log = string.Format("ECSRS0001 : Key not found: {0} , {1} \r\n", key1, key2);
                FileOPeration.AppendAllText(m_logFileName, log);
            }
            return stData;
        }
        public static int GetDataInt(string key1, string key2)
        {
            int stData = 0 ;
            if (m_FileBuffer.ContainsKey(new Tuple<string, string>(key1, key2)) == true)
            {
                string data = m_FileBuffer[new Tuple<string, string>(key1, key2)];
                stData = Convert.ToInt32(data);
            }
            else
            {
                string log = string.Format("ECSRS0002 : Key not found: {0} , {1} \r\n", key1, key2);
                FileOPeration.AppendAllText(m_logFileName, log);
                
            }
            return stData;
        }
        public static bool GetDataBool(string key1, string key2)
        {
            int value = 0;
            if (m_FileBuffer.ContainsKey(new Tuple<string, string>(key1, key2)) == true)
            {
                string data = m_FileBuffer[new Tuple<string, string>(key1, key2)];
                // Any nonzero value gives true, so "1" and "-1" are both true and "0" is false;
                // text outside the Int16 range throws.
                value = Convert.ToInt16(data); 
            }
            else
            {
                string log = string.Format("ECSRS0002 : Key not found: {0} , {1} \r\n", key1, key2);
                FileOPeration.AppendAllText(m_logFileName, log);
            }
            return value == 0 ? false : true;
        }


        public static void StartStopWatch()
        {
            // Start resumes without resetting, so Elapsed adds up across every Start/End pair.
            stopWatch.Start();
        }

        public static void EndStopWatch(string content)
        {
            stopWatch.Stop();
            TimeSpan ts = stopWatch.Elapsed;

            // Each part is padded to at least two digits, so 5 ms prints "05" and 123 ms prints
            // "123"; whole days are not shown.
            string elapsedTime = string.Format("{0:00}:{1:00}:{2:00}:{3:00}",
                ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);

            string log = string.Format("[{0}]  {1} [Hr:Min:Sec:MilliSec]- {2}\r\n",
                DateTime.Now.ToString(),
                                content,
                elapsedTime);

            FileOPeration.AppendAllText(m_logFileName, log, true);
        }
    }
}
