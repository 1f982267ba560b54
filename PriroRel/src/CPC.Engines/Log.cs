/*
 * Static entry points pass engine log text to one shared EngineLog, which sends it to the trace
 * listeners only while IsLogEnabled is set.
 */
using System.Diagnostics;

namespace CPC.Engines
{
    /// <summary>The engines' log, written to the trace listeners.</summary>
    public static class Log
    {
        public static readonly EngineLog g_EngineLog = new EngineLog();

        public static void WriteLine(string s)
        {
            g_EngineLog.WriteLine(s);
        }

        public static void Write(string s)
        {
            g_EngineLog.WriteLineNoEOF(s);
        }
    }

    public class EngineLog
    {
        /// <summary>
        /// Clearing this silences both WriteLine and Write, since each checks it before tracing.
        /// </summary>
        public bool IsLogEnabled = true;

        public void WriteLine(string s)
        {
            if (IsLogEnabled)
                Trace.WriteLine(s);
        }

        public void WriteLineNoEOF(string s)
        {
            if (IsLogEnabled)
                Trace.Write(s);
        }
    }
}
