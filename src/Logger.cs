/*
 * Appends timestamped lines to a log file that stays open from construction until CloseLogger.
 * Every write method puts the current time in the general "G" format in front and flushes at once,
 * so each line is on disk when the call returns. The two LogError overloads add a fixed error
 * prefix, and one of them also appends technical details.
 */
using System;
using System.IO;

namespace Jalberia.Hippocrates.LiveUpdate
{
    class Logger
    {
        private TextWriter mLogWriter;
        public Logger(string aLogFileName)
        {
            // The true argument appends to an existing file instead of overwriting it.
            mLogWriter = new StreamWriter(aLogFileName, true);
        }

        public void Log(string aLine)
        {
            mLogWriter.Write(String.Format("{0:G}: {1}\n", DateTime.Now, aLine));
            mLogWriter.Flush();
        }

        public void LogStart()
        {
            mLogWriter.Write(String.Format("{0:G}: Начало на обновяването.\n", DateTime.Now));
            mLogWriter.Flush();
        }
        public void LogEnd()
        {
            mLogWriter.Write(String.Format("{0:G}: Край на обновяването.\n", DateTime.Now));
            mLogWriter.Flush();
        }

        public void LogError(string aLine,string aExceptionMessage)
        {
            mLogWriter.Write(String.Format("{0:G}: Грешка - {1} технически данни: {2}\n", DateTime.Now, aLine, aExceptionMessage));
            mLogWriter.Flush();
        }

        public void LogError(string aLine)
        {
            mLogWriter.Write(String.Format("{0:G}: Грешка - {1} \n", DateTime.Now, aLine));
            mLogWriter.Flush();
        }

        public void CloseLogger()
        {
            mLogWriter.Close();
        }
    }
}
