using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Jalberia.Hippocrates.LiveUpdate
{
    public class SQLScript
    {
        string mDateMarker;
        string mFullSQL;
        /// <summary>
        /// The constructor fills {0} with the marker. The script must contain this exact line.
        /// </summary>
        string mFirstLine = "/* DB Changes After Program Version {0} */";

        public SQLScript(string aFullSQL, string aDateMarker)
        {
            mDateMarker = aDateMarker;
            mFullSQL = aFullSQL;
            mFirstLine = String.Format(mFirstLine, mDateMarker);
        }

        public string[] GetSQLScript()
        {
            string SQLScript;

            // Multiline makes ^ match after every newline. A line starting with the word GO in
            // any case splits the script; a longer word such as GOTO or GOODS does not.
            Regex regExp = new Regex(@"^GO\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            try
            {
                SQLScript = ReadDBUpdateScript();
            }
            catch (IOException ioe)
            {
                throw ioe;
            }
            return regExp.Split(SQLScript);
        }

        private string ReadDBUpdateScript()
        {
            try
            {
                // A null marker means the whole script runs.
                if (mDateMarker == null)
                    return mFullSQL;

                int curPos = mFullSQL.IndexOf(mFirstLine); //Търся маркера за верзия
                // When the marker is missing, the text "wrong_version" is returned, and splitting
                // turns it into a single batch.
                if (curPos == -1)
                    return "wrong_version";

                // Keeps the text from the marker to the end, so only the changes after that
                // version run. The marker is an SQL comment, so the first batch stays valid.
                return mFullSQL.Substring(curPos);
            }
            catch (IOException ioe)
            {
                throw ioe;
            }
        }
    }
}
