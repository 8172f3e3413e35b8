/*
 * Runs a list of SQL batches against one database over a single connection, taking a backup first
 * and restoring it when a batch fails. The caller sets Log, then calls Connect, then
 * ExecuteScript. Connect opens the connection and creates the one SqlCommand that every later step
 * reuses. Progress counts the batches done and IsRunning turns false when the run ends, so another
 * thread can poll both; UpdateIsSuccessful compares that count with the batch total.
 */
using System;
using System.Text;
using System.Data.SqlClient;

using System.Windows.Forms;

namespace Jalberia.Hippocrates.LiveUpdate
{
    class ScriptExecutor
    {
        private SqlConnection mSqlConnection;
        private SqlCommand mSqlCmd;
        private string[] mSQLCommands;
        /// <summary>
        /// Volatile so that a thread polling Progress sees each increment made by the thread
        /// running ExecuteScript.
        /// </summary>
        private volatile int mProgress;
        private string mPhysicalFileName;
        private string mDatabaseName;
        private string mBackUpFileName;
        private Logger mLogger;
        /// <summary>
        /// Starts true and is cleared only in the finally of ExecuteScript, so it also reads true
        /// before any run has started.
        /// </summary>
        private volatile bool mIsRunning = true;

        public ScriptExecutor(string aConnectionString, string[] aSQLCommands)
        {
            mSQLCommands = aSQLCommands;
            mSqlConnection = new SqlConnection(aConnectionString);
        }

        public Logger Log
        {
            get { return mLogger; }
            set { mLogger = value; }
        }

        public void Connect()
        {
            try
            {
                mLogger.Log("Свързване към базата данни.");
                mSqlConnection.Open();
                mSqlCmd = mSqlConnection.CreateCommand();
                mSqlCmd.Connection = mSqlConnection;
                // The timeout is in seconds, so each batch, the backup and the restore may each
                // run for up to an hour before the command fails.
                mSqlCmd.CommandTimeout = 3600;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Takes a backup first and runs no batch when that fails. Stops at the first failing batch
        /// and restores. mProgress then stays at the failed index, so UpdateIsSuccessful is false.
        /// The finally always closes the connection and clears IsRunning, even when an exception
        /// escapes.
        /// </summary>
        public void ExecuteScript()
        {
            try
            {
                mProgress = 0;
                if (!BackUpDatabase())
                    return;
                // Example: with 4 batches where batch 2 fails, batches 0 and 1 run, the restore
                // follows, and mProgress stays at 2.
                while (mProgress < mSQLCommands.Length)
                {
                    if (!ExecuteSql(mSQLCommands[mProgress]))
                    {
                        MessageBox.Show("Ще възстановя базата данни.", "Грешка");
                        RestoreDatabase();
                        break;
                    }
                    mProgress++;
                }
            }
            finally
            {
                mSqlConnection.Close();
                mIsRunning = false;
            }
        }

        //изпълняване на команда
        private bool ExecuteSql(string sql)
        {
            // Null or empty batches count as success; splitting on GO lines in GetSQLScript can
            // leave an empty piece, for instance when the script ends with GO.
            if (String.IsNullOrEmpty(sql))
                return true;

            // Parameters already on the command are left in place, which is how RestoreDatabase
            // passes its parameters through this method.
            mSqlCmd.CommandText = sql;
            mSqlCmd.CommandType = System.Data.CommandType.Text;

            try
            {
                mSqlCmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                string lMsg = String.Format("Възникна следната грешка {0} при изпълнение на команда {1}.",
                            e.Message, mSqlCmd.CommandText);

                MessageBox.Show(lMsg, "Грешка");
                mLogger.LogError(lMsg);
                return false;
            }
        }

        private bool BackUpDatabase()
        {
            // When the connection string contains "localdb" in any case, no backup is taken and
            // the update goes ahead. RestoreDatabase makes the same test, so neither step touches
            // such a database.
            if (mSqlConnection.ConnectionString.ToLower().Contains("localdb"))
            {
                mLogger.Log("Начало резервно копие на базата данни (LocalDB)");
                return true;
            }

            mPhysicalFileName = string.Empty;
            mDatabaseName = string.Empty;
            mBackUpFileName = string.Empty;
            mLogger.Log("Начало резервно копие на базата данни (SQL Express 2008)");
            try
            {
                mSqlCmd.CommandText = @"SELECT physical_name FROM sys.database_files";
                // ExecuteScalar returns the first column of the first row, which is the first file
                // listed. Replacing ".mdf" turns C:\Data\Db.mdf into C:\Data\Db.bak beside it.
                mPhysicalFileName = Convert.ToString(mSqlCmd.ExecuteScalar());
                mBackUpFileName = mPhysicalFileName.Replace(".mdf", ".bak");

                // BACKUP and RESTORE take the database's name, which can differ from the logical
                // name of its file.
                mSqlCmd.CommandText = @"SELECT DB_NAME()";
                mDatabaseName = Convert.ToString(mSqlCmd.ExecuteScalar());

                mSqlCmd.CommandText = @"BACKUP database @dbName to disk = @backUpFile";
                mSqlCmd.Parameters.Clear();
                mSqlCmd.Parameters.AddWithValue("@dbName", mDatabaseName);
                mSqlCmd.Parameters.AddWithValue("@backUpFile", mBackUpFileName);
                mSqlCmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                string lMsg = String.Format("Възникна следната грешка {0} при изпълнение на команда {1}",
                    e.Message, mSqlCmd.CommandText);
                MessageBox.Show(lMsg, "Грешка");
                mLogger.LogError(lMsg);
                return false;
            }
            finally
            {
                // Clearing here keeps the backup's parameters off the batches that ExecuteSql runs
                // next.
                mSqlCmd.Parameters.Clear();
            }
        }

        private void RestoreDatabase()
        {
            if (mSqlConnection.ConnectionString.ToLower().Contains("localdb"))
            {
                mLogger.Log("Начало на възстановяване на базата данни. (LocalDB)");
                return;
            }

            mLogger.Log("Начало на възстановяване на базата данни. (SQL Express 2008)");
            // RESTORE with REPLACE cannot run while this connection is using the target database,
            // so the connection switches to master first. The database name and the backup file
            // come from the earlier BackUpDatabase call.
            mSqlCmd.Connection.ChangeDatabase("master");
            mSqlCmd.Parameters.Clear();
            mSqlCmd.Parameters.AddWithValue("@dbName", mDatabaseName ?? string.Empty);
            mSqlCmd.Parameters.AddWithValue("@backUpFile", mBackUpFileName ?? string.Empty);
            if (ExecuteSql(@"RESTORE database @dbName from disk = @backUpFile with REPLACE"))
            {
                mLogger.Log("Успешно възстановяване на базата данни.");
            }
            mSqlCmd.Parameters.Clear();
        }

        /// <summary>
        /// Uses sp_who, whose fifth and seventh columns are hostname and dbname, to look for a
        /// session that has a host name and is in the same database as this connection. On the
        /// first match it closes the connection and returns true. Afterwards it sets the shared
        /// command back to Text.
        /// </summary>
        private bool OtherConnected()
        {
            mSqlCmd.CommandType = System.Data.CommandType.StoredProcedure;
            mSqlCmd.CommandText = "sp_who";
            string hostName;
            string db = "";
            bool bResult = false;

            SqlDataReader myReader = mSqlCmd.ExecuteReader();
            while (myReader.Read())
            {
                hostName = myReader.GetString(4).Trim();
                if (myReader.GetValue(6).GetType() != typeof(DBNull))
                {
                    db = myReader.GetString(6).Trim();
                }
                else
                {
                    db = "";
                }
                if (!hostName.Equals("") && db.Equals(mSqlConnection.Database))
                {
                    mSqlConnection.Close();
                    bResult = true;
                    break;
                }
            }
            myReader.Close();
            mSqlCmd.CommandType = System.Data.CommandType.Text;
            return bResult;
        }

        public bool IsRunning
        {
            get { return mIsRunning; }
        }

        public int Progress
        {
            get { return mProgress; }
        }

        public bool UpdateIsSuccessful
        {
            // With zero batches this is true even before any run. After a failure at index 2 of 4
            // batches it is false.
            get { return mProgress >= mSQLCommands.Length; }
        }
    }
}
