/*
 * Writes timestamped lines to a log file beside the assembly through one shared Logger. The
 * instance is created on the first call to instance, with double-checked locking on m_syncRoot.
 * Both log overloads end in the same append, which runs under that same lock.
 */
using System;
using System.IO;

namespace Logger
{
    public enum LogLevel
    {
        ERROR,
        WARNING,
        DEBUG
    }

    /// <summary>
    /// Appends one line per call (time, level, where, text) to SCLToPWSConvert.log beside the
    /// program.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// volatile makes sure a thread that sees the instance as non-null outside the lock also
        /// sees it fully built.
        /// </summary>
        private static volatile Logger m_instance = null;
        private static object m_syncRoot = new Object();
        private string m_logPath = Path.Combine(Path.GetDirectoryName(typeof(Logger).Assembly.Location), "SCLToPWSConvert.log");

        public static Logger instance()
        {
            if (m_instance == null)
            {
                lock (m_syncRoot)
                {
                    if (m_instance == null)
                        m_instance = new Logger();
                }
            }
            return m_instance;
        }

        public void log(int level, string where, string text)
        {
            // A number outside 0 to 2 is still cast, and its level is then printed as the bare
            // number.
            log((LogLevel)level, where, text);
        }

        public void log(LogLevel level, string where, string text)
        {
            lock (m_syncRoot)
            {
                // Each call opens, appends to and closes the file. Holding the lock keeps lines
                // from threads in this process from interleaving.
                File.AppendAllText(m_logPath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3}{4}", DateTime.Now, level, where, text, Environment.NewLine));
            }
        }
    }
}
