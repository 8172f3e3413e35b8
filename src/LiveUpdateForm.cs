/*
 * Drives a four-step update wizard: choose an update archive, run a database script taken from it,
 * extract the archive over the install folder, then finish. The constructor takes the application
 * folder to be the parent of the executable's folder, reads the connection string from
 * Server\web.config under it, and runs step 1. The Next and Prev buttons move mCurrentStep and
 * call ExecuteStep, which passes its own numbering to SetVisuals (2 becomes 3, 3 becomes 4, 4
 * becomes 6). Step 2 extracts dbupdate.sql to a temp file, builds commands from it using the date
 * marker read in step 1, and runs them on a worker thread while the UI thread polls progress. Step
 * 3 extracts every archive entry under the install folder, skipping any entry whose path would
 * resolve outside it.
 */
#region Using
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
#endregion

namespace Jalberia.Hippocrates.LiveUpdate
{
    public partial class LiveUpdateForm : Form
    {
        #region Fields
        /// <summary>
        /// Current wizard step, from 1 to mSteps; btnNext_Click and btnPrev_Click change it before
        /// calling ExecuteStep.
        /// </summary>
        private int mCurrentStep;
        /// <summary>
        /// Last step number; once mCurrentStep reaches it, btnNext_Click closes the form instead of
        /// advancing.
        /// </summary>
        private int mSteps = 4;
        /// <summary>
        /// Install folder set in step 1 from ApplicationPath (startup path if null); step 3
        /// extracts the archive into it.
        /// </summary>
        private string mInstDir;
        /// <summary>
        /// Shared connection whose string is set by PrepareConnectionString and then read by
        /// CreateSqlDatabase, GetCurrentVersion, PrepareExecutor and PrepareProgressForm.
        /// </summary>
        SqlConnection masterConnection = new SqlConnection();
        private string hostName = "localhost\\SQLEXPRESS";
        private enum SQLServer
        {
            SQL2008Express,
            LocalDB
        }

        private SQLServer CurrentServer;
        Logger logger = new Logger("dbupdate.log");
        private string mMasterConnectionString = String.Empty;
        /// <summary>
        /// LastUpdateDate value read in step 1 and passed to SQLScript; PrepareScript sets it to
        /// null when the database was not reachable.
        /// </summary>
        private string mDateMarker;
        /// <summary>
        /// Commands returned by SQLScript.GetSQLScript; a first entry of "wrong_version" means they
        /// could not be built, the length sets the progress maximum, and sqlExecutor.Progress
        /// indexes into it.
        /// </summary>
        private string[] mSQLCommands;
        /// <summary>
        /// Temp file that step 2 fills with the archive's dbupdate.sql entry before PrepareScript
        /// reads it.
        /// </summary>
        private string mDbUpdateSqlFileName = String.Empty;
        private ProgressForm mProgressForm;
        private ScriptExecutor sqlExecutor;
        /// <summary>
        /// Set by GetCurrentVersion: true only when the INI query ran without an exception.
        /// </summary>
        private bool mDBAvailable;
        /// <summary>
        /// Handle on the service named "HippocratesWebService"; ExecuteStep stops it before
        /// database and file work and starts it again in step 4.
        /// </summary>
        ServiceUtils service = new ServiceUtils("HippocratesWebService");
        #endregion

        #region Locations
        /// <summary>
        /// Folder of the running executable, without a trailing separator.
        /// </summary>
        private string LiveUpdatePath;
        /// <summary>
        /// Parent of LiveUpdatePath; Server\web.config and Server\App_Data\hippocrates.mdf are
        /// resolved beneath it.
        /// </summary>
        private string ApplicationPath;
        #endregion

        /// <summary>
        /// The order matters: controls must exist before ExecuteStep writes to them, and pathToDB
        /// and the connection string must be set before step 1 queries the version.
        /// </summary>
        public LiveUpdateForm()
        {
            InitializeComponent();
            LiveUpdatePath = Path.GetDirectoryName(Application.ExecutablePath);
            // A trailing separator would make Directory.GetParent return the same folder; trimmed,
            // "C:\App\LiveUpdate" gives ApplicationPath "C:\App".
            if (LiveUpdatePath.EndsWith("\\")) LiveUpdatePath = LiveUpdatePath.Remove(LiveUpdatePath.Length-1);
            ApplicationPath = Directory.GetParent(LiveUpdatePath).FullName;
            pathToDB = ApplicationPath + "\\Server\\App_Data\\hippocrates.mdf";

            PrepareConnectionString();

            mCurrentStep = 1;
            ExecuteStep(mCurrentStep);
        }

        #region Helper methods
        /// <summary>
        /// Loads the XML with external resolution turned off, selects add elements under a
        /// connectionStrings child of the root whose name attribute matches, and returns the first
        /// match's connectionString; with no match nodes[0] is null and the attribute access
        /// throws.
        /// </summary>
        private string GetConnectionString(string aFileName, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(aFileName);
            XmlNodeList nodes = doc.DocumentElement.SelectNodes(string.Format("connectionStrings/add[@name='{0}']", name));
            XmlNode node = nodes[0];
            return node.Attributes["connectionString"].Value;
        }

        /// <summary>
        /// Chooses the SQL Express or LocalDB instance by whether the master connection string
        /// contains "localdb" in any case, creates the database with its primary file at filename,
        /// sets a Cyrillic collation, then detaches it so only the files remain on disk. Any
        /// failure is shown and logged but not rethrown.
        /// </summary>
        public void CreateSqlDatabase(string dbName, string filename)
        {
            SqlConnection cnnSvr = new SqlConnection();
            try
            {
                if (!masterConnection.ConnectionString.ToLower().Contains("localdb"))
                {
                    cnnSvr = new SqlConnection(@"Data Source=.\sqlexpress;Initial Catalog=tempdb; Integrated Security=true;User Instance=True;");
                }
                else
                {
                    cnnSvr = new SqlConnection(@"Data Source=(LocalDB)\v11.0;Integrated Security=True; Connect Timeout=15; Encrypt=False;");
                }

                // Doubling ] keeps the name valid inside [...] identifiers and doubling ' keeps
                // the path valid inside a string literal; "a]b" becomes [a]]b].
                string quotedName = dbName.Replace("]", "]]");
                string quotedFile = filename.Replace("'", "''");
                cnnSvr.Open();
                using (SqlCommand dbcmd = cnnSvr.CreateCommand())
                {
                    dbcmd.CommandText = string.Format("CREATE DATABASE [{0}] ON PRIMARY (NAME=[{0}], FILENAME='{1}')", quotedName, quotedFile);
                    dbcmd.ExecuteNonQuery();
                    dbcmd.CommandText = string.Format("ALTER DATABASE [{0}] COLLATE Cyrillic_General_CI_AS;", quotedName);
                    dbcmd.ExecuteNonQuery();
                    // The second argument of sp_detach_db is its skipchecks flag, so statistics
                    // are not updated before detaching.
                    dbcmd.CommandText = string.Format("EXEC sp_detach_db '{0}', 'true'", dbName.Replace("'", "''"));
                    dbcmd.ExecuteNonQuery();
                }
            }
            catch
            {
                MessageBox.Show("Неуспех при създаване на нова база.", "Грешка");
                logger.Log("Неуспех при създаване на нова база.");
            }
            finally
            {
                // Runs even when Open was never reached; closing a connection that is not open
                // does nothing.
                cnnSvr.Close();
            }
        }

        /// <summary>
        /// Runs after the constructor has already executed step 1, so the version label shows the
        /// state from before any empty database is created here. Declining the prompt leaves the
        /// file missing.
        /// </summary>
        private void LiveUpdateForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (!File.Exists(pathToDB))
                {
                    if (DialogResult.Yes == MessageBox.Show("База данни не съществува, искате ли да създам празна база?", "Липсваща база", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        CreateSqlDatabase("Hippocrates3", pathToDB);
                    }
                }
            }
            catch (Exception exGeneral)
            {
                logger.Log(exGeneral.Message);
            }
        }

        /// <summary>
        /// Reports whether the registry key for LocalDB 11.0 exists under HKLM.
        /// </summary>
        private bool isLocalDBInstalled()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\11.0"))
            {
                return (key != null);
            }
        }

        /// <summary>
        /// Reads LastUpdateDate from the INI table over masterConnection. Closing first keeps Open
        /// from throwing on an already open connection; on any failure the result is an error text
        /// instead of a date.
        /// </summary>
        private string GetCurrentVersion()
        {
            masterConnection.Close();
            string currentVersion = String.Empty;
            try
            {
                masterConnection.Open();
                SqlCommand cmd = new SqlCommand("select INI_VALUE from INI where INI_SECTION='VERSION' and INI_KEY='LastUpdateDate';", masterConnection);
                currentVersion = (string) cmd.ExecuteScalar();
                masterConnection.Close();
                mDBAvailable = true;
            }
            catch
            {
                currentVersion = "Няма достъп до такава база!";
                mDBAvailable = false;
                logger.Log("Няма достъп до такава база!");
            }
            finally
            {
                masterConnection.Close();
            }
            return currentVersion;
        }
        #endregion

        #region Step execution
        public void ExecuteStep(int aCurrentStep)
        {
            switch (aCurrentStep)
            {
                case 1:
                    SetVisuals(aCurrentStep);
                    // The service is stopped only while the version is read here and is started
                    // again before the step ends.
                    service.Stop();
                    tcControls.SelectedTab = tabIntroduction.Tab;
                    mInstDir = ApplicationPath;
                    if (mInstDir == null)
                        mInstDir = Application.StartupPath;
                    lblFolderLocation.Text = mInstDir;
                    lblUpdateZIP.Text = Program.ZIP_File;
                    lblDBVersion.Text = GetCurrentVersion();
                    // The failure text from GetCurrentVersion contains the word база, which is
                    // what turns the label red.
                    if (lblDBVersion.Text.Contains("база")) lblDBVersion.Appearance.ForeColor = Color.Red;

                    // A second query stores the marker and refreshes mDBAvailable, which
                    // PrepareScript checks in step 2.
                    mDateMarker = GetCurrentVersion();
                    service.Start();
                    lblStep1.Visible = true;
                    break;
                case 2:
                    SetVisuals(3);
                    service.Stop();
                    // GetTempFileName creates an empty file; if the archive has no dbupdate.sql
                    // entry it stays empty.
                    mDbUpdateSqlFileName = Path.GetTempFileName();
                    Decompress(mDbUpdateSqlFileName, "dbupdate.sql", Program.ZIP_File);
                    // PerformUpdate returns 0 on success and 1 on failure.
                    if (PerformUpdate() != 0)
                    {
                        MessageBox.Show("Обновяването на базата е неуспешно!");
                        lblUpdateDB.Text = "Обновяването на базата е неуспешно";
                        // A failed update jumps straight to the finish step. Because mCurrentStep
                        // is now mSteps, the next press of Next closes the form.
                        mCurrentStep = mSteps;
                        ExecuteStep(mCurrentStep);
                    }
                    else
                        lblUpdateDB.Text = "Обновяването на базата завърши успешно";

                    lblStep3.Visible = true;
                    break;
                case 3:
                    // The service stays stopped from step 2 while files are extracted over the
                    // install folder.
                    SetVisuals(4);
                    Decompress(mInstDir, Program.ZIP_File);
                    lblExtractFiles2.Text = "Разархивирането приключи!";
                    lblStep4.Visible = true;
                    break;
                case 4:
                    service.Start();
                    SetVisuals(6);
                    lblStep6.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Only step 1 can block advancing, and only while no archive has been chosen; the error
        /// text is assigned there either way but shown only when the result is false.
        /// </summary>
        private bool AllowNext(int aCurrentStep, out string oErrorMsg)
        {
            bool isValidStep = true;
            oErrorMsg = String.Empty;
            switch (aCurrentStep)
            {
                case 1:
                    if (Program.ZIP_File.Length == 0)
                        isValidStep = false;
                    oErrorMsg = "Изберете пакет за обновяване";
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
            return isValidStep;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// mCurrentStep is incremented before ExecuteStep, so each press runs the next step's work
        /// at once.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (mCurrentStep< mSteps)
            {
                string oErrorMsg;
                if(AllowNext(mCurrentStep,out oErrorMsg))
                    ExecuteStep(++mCurrentStep);
                else
                    MessageBox.Show(oErrorMsg, "Грешка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                this.Close();
        }

        /// <summary>
        /// Going back reruns the earlier step in full; from step 3 this would run the database
        /// update again.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (mCurrentStep>1)
            {
                ExecuteStep(--mCurrentStep);
            }
        }
        #endregion

        /// <summary>
        /// Finds the first entry whose full name matches aFileToExtract ignoring case, writes it to
        /// aDestinationFile in 2048-byte chunks, and returns true; returns false when nothing
        /// matches. The loop stops on a short read: 5000 bytes are read as 2048, 2048 and 904.
        /// </summary>
        public static bool Decompress(string aDestinationFile, string aFileToExtract, string aZipArchive)
        {
            using (ZipFile zf = new ZipFile(aZipArchive))
            {
                foreach (ZipEntry entry in zf)
                {
                    if (entry.Name.ToUpper() == aFileToExtract.ToUpper())
                    {
                        using (FileStream fs = new FileStream(aDestinationFile, FileMode.Create, FileAccess.Write))
                        using (Stream sr = zf.GetInputStream(entry))
                        {
                            BinaryWriter bw = new BinaryWriter(fs);
                            BinaryReader br = new BinaryReader(sr);
                            byte[] data;
                            do
                            {
                                data = br.ReadBytes(2048);
                                bw.Write(data, 0, data.Length);
                            }
                            while (data.Length == 2048);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads entries one after another through a ZipInputStream over its own file stream.
        /// Directory entries become folders; file entries get their parent folder created and
        /// overwrite any existing file.
        /// </summary>
        public static void Decompress(string aDestinationFolder, string aZipArchive)
        {
            using (ZipFile zf = new ZipFile(aZipArchive))
            using (ZipInputStream zipinputstream =
            new ZipInputStream(new FileStream(aZipArchive, FileMode.Open, FileAccess.Read)))
            {
                ZipEntry zipentry;
                while ((zipentry = zipinputstream.GetNextEntry()) != null)
                {
                    string entryPath = GetEntryPath(aDestinationFolder, zipentry.Name);
                    // GetEntryPath returns null for entries resolving outside the destination, and
                    // those entries are skipped.
                    if (entryPath == null)
                    {
                        continue;
                    }
                    if (zipentry.IsDirectory)
                    {
                        Directory.CreateDirectory(entryPath);
                    }
                    else
                    {
                        FileInfo fileinfo = new FileInfo(entryPath);
                        DirectoryInfo dirinfo = new DirectoryInfo(fileinfo.DirectoryName);
                        if (!dirinfo.Exists)
                        {
                            dirinfo.Create();
                        }
                        using (FileStream outfile = new FileStream(entryPath, FileMode.Create, FileAccess.Write))
                        {
                            BinaryWriter outstream = new BinaryWriter(outfile);
                            byte[] buffer = new byte[2048];
                            int read;
                            do
                            {
                                // Read returns 0 at the end of the current entry, which ends this
                                // file's copy loop.
                                read = zipinputstream.Read(buffer, 0, buffer.Length);
                                outstream.Write(buffer, 0, read);

                            } while (read != 0 && read != -1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves an entry name against the destination folder and returns the full path, or null
        /// when it falls outside it. An empty folder means the current directory.
        /// </summary>
        private static string GetEntryPath(string aDestinationFolder, string aEntryName)
        {
            string baseDir = Path.GetFullPath(aDestinationFolder.Length == 0 ? "." : aDestinationFolder);
            // The trailing separator stops the prefix check from accepting siblings: without it,
            // "C:\App2\x.dll" would pass for base "C:\App".
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            // Rooted names are kept as they are and still must pass the containment check below;
            // "..\Other\x.dll" under "C:\App\" resolves to "C:\Other\x.dll" and gets null.
            string target = Path.IsPathRooted(aEntryName) ? aEntryName : Path.Combine(baseDir, aEntryName);
            target = Path.GetFullPath(target);
            // The second test admits the base folder itself: entry "." resolves to "C:\App", which
            // plus a separator equals "C:\App\".
            if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase)
                && !(target + Path.DirectorySeparatorChar).Equals(baseDir, StringComparison.OrdinalIgnoreCase))
                return null;
            return target;
        }

        #region Form visuals
        /// <summary>
        /// Resets all six side labels and hides all four tab headers, then highlights the label and
        /// shows the tab for aStep. Only 1, 3, 4 and 6 have cases, so lblPreparation and
        /// lblPostInstall are never highlighted, and any other value leaves no tab shown.
        /// </summary>
        private void SetVisuals(int aStep)
        {
            Font LabelFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            Font LabelSelectedFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            lblIntroduction.Font = LabelFont;
            lblIntroduction.Appearance.BackColor=Color.Transparent;
            lblPreparation.Font = LabelFont;
            lblPreparation.Appearance.BackColor = Color.Transparent;
            lblDBUpdate.Font = LabelFont;
            lblDBUpdate.Appearance.BackColor = Color.Transparent;
            lblFileCopy.Font = LabelFont;
            lblFileCopy.Appearance.BackColor = Color.Transparent;
            lblPostInstall.Font = LabelFont;
            lblPostInstall.Appearance.BackColor = Color.Transparent;
            lblFinish.Font = LabelFont;
            lblFinish.Appearance.BackColor = Color.Transparent;
            
            tabIntroduction.Tab.Visible = false;
            tabDBUpdate.Tab.Visible = false;
            tabCopyFiles.Tab.Visible = false;
            tabFinish.Tab.Visible = false;

            switch (aStep)
            {
                case 1:
                    lblIntroduction.Font = LabelSelectedFont;
                    lblInformation.Text = "Начало на обновяване на Хипократ-D";
                    lblIntroduction.Appearance.BackColor = Color.White;
                    tabIntroduction.Tab.Visible = true;
                    break;
                case 3:
                    lblDBUpdate.Font = LabelSelectedFont;
                    lblInformation.Text = "Обновяване на База данни...";
                    lblDBUpdate.Appearance.BackColor = Color.White;
                    tabDBUpdate.Tab.Visible = true;
                    break;
                case 4:
                    lblFileCopy.Font = LabelSelectedFont;
                    lblInformation.Text = "Копиране на файлове...";
                    lblFileCopy.Appearance.BackColor = Color.White;
                    tabCopyFiles.Tab.Visible = true;
                    break;
                case 6:
                    lblFinish.Font = LabelSelectedFont;
                    lblInformation.Text = "Инсталацията завърши!";
                    lblFinish.Appearance.BackColor = Color.White;
                    tabFinish.Tab.Visible = true;
                    // At the finish Prev is disabled and Next reads Exit; btnNext_Click closes the
                    // form because mCurrentStep equals mSteps.
                    btnPrev.Enabled = false;
                    btnNext.Text = "Изход";
                    break;
            }
        }
        
        /// <summary>
        /// The chosen path goes into Program.ZIP_File, which AllowNext checks and steps 2 and 3
        /// read.
        /// </summary>
        private void btnChooseArchive_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == dlgOpenArchive.ShowDialog())
            {
                Program.ZIP_File = dlgOpenArchive.FileName;
                lblUpdateZIP.Text = Program.ZIP_File;
            }
        }
        #endregion

        #region SQLScript
        /// <summary>
        /// Reads the whole script as Windows-1251 text; a read failure is shown, logged and thrown
        /// again to the caller.
        /// </summary>
        private string GetSql(string aFileName)
        {
            try
            {
                return File.ReadAllText(aFileName, Encoding.GetEncoding(1251));//WINDOWS-1251
            }
            catch(Exception e)
            {
                MessageBox.Show("In GetSQL: " + e.Message);
                logger.Log("In GetSQL: " + e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Builds the command list and returns false when the first command is "wrong_version" or
        /// building throws. GetSql runs outside the try, so a read failure propagates out through
        /// PerformUpdate and ExecuteStep.
        /// </summary>
        private bool PrepareScript()
        {
            if (!mDBAvailable)
            {
                //Ако няма бек up и няма достъп до сървъра не може да се провери датата и да се намери разликата и няма да може да се подготви скрипта
                mDateMarker = null;
            }
            SQLScript script = new SQLScript(GetSql(mDbUpdateSqlFileName), mDateMarker);
            try
            {
                logger.Log("Зареждане на SQL командите.");
                mSQLCommands = script.GetSQLScript();
                if (mSQLCommands[0].Equals("wrong_version"))
                {
                    MessageBox.Show("Грешка при генериране на SQL командите, за определения маркер.", "Грешка");
                    logger.LogError("Грешка при генериране на SQL командите, за определения маркер.");
                    logger.CloseLogger();
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Файлът не съществува!", "Грешка");
                logger.Log("Файлът не съществува!");
                return false;
            }
        }
        #endregion

        #region Prepare script execution
        /// <summary>
        /// Full path to hippocrates.mdf under ApplicationPath; LiveUpdateForm_Load checks it.
        /// </summary>
        private string pathToDB;
        /// <summary>
        /// Reads LocalSqlServer from the Server\web.config in the parent of the startup folder and
        /// replaces |DataDirectory| with the App_Data path; for ApplicationPath "C:\App" that is
        /// "C:\App\Server\App_Data\".
        /// </summary>
        private void PrepareConnectionString()
        {
            DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
            masterConnection.ConnectionString = GetConnectionString(di.Parent.FullName + "\\Server\\web.config", "LocalSqlServer").Replace("|DataDirectory|",ApplicationPath+"\\Server\\App_Data\\");
        }

        /// <summary>
        /// Builds the executor from the connection string and the prepared commands, gives it the
        /// shared logger, and connects; a connection failure is shown and logged and yields false.
        /// </summary>
        private bool PrepareExecutor()
        {
            sqlExecutor = new ScriptExecutor(masterConnection.ConnectionString, 
                mSQLCommands);
            sqlExecutor.Log = logger;

            string msg;
            try
            {
                sqlExecutor.Connect();
                return true;
            }
            catch (Exception e)
            {
                msg = String.Format("Възникна следната грешка {0} при опит за свързване с базата данни!", e.Message);
                MessageBox.Show(msg, "Грешка");
                logger.LogError(msg, e.Message);
                logger.CloseLogger();
                return false;
            }
        }

        /// <summary>
        /// The progress maximum is the command count; the form is shown modelessly so
        /// PerformUpdate's loop keeps control and updates it.
        /// </summary>
        private void PrepareProgressForm()
        {
            mProgressForm = new ProgressForm();
            mProgressForm.SetMaxProgress(mSQLCommands.Length);
            mProgressForm.SetConnection(masterConnection.ConnectionString);
            mProgressForm.Show();
        }
        #endregion

        #region Begin script execution - PerformUpdate
        /// <summary>
        /// Order: build commands, reread the connection string, show progress, connect, then run
        /// the script on a worker thread. Returns 0 on success and 1 otherwise, closing the
        /// progress form on each path after it was shown.
        /// </summary>
        private int PerformUpdate()
        {
            logger.LogStart();

            if (!PrepareScript()) 
                return 1;

            // The connection string is read from web.config again, so the executor and progress
            // form use its current value.
            PrepareConnectionString();

            PrepareProgressForm();

            if (!PrepareExecutor())
            {
                mProgressForm.Close();
                return 1;
            }


            Thread executorThread = new Thread(new ThreadStart(sqlExecutor.ExecuteScript));

            executorThread.Start();
            
            // Spins until the worker has started, so IsRunning is not polled before the thread
            // runs. A worker that has already finished has cleared IsRunning, which ends the spin.
            do
            {
            } while (!executorThread.IsAlive && sqlExecutor.IsRunning);

            // Polling runs on the UI thread, so Refresh is needed to repaint the progress form
            // while messages are not pumped. Under Mono, Refresh paints nothing until messages are
            // pumped, hence DoEvents.
            while (sqlExecutor.IsRunning)
            {
                try
                {
                    mProgressForm.ChangeProgress(sqlExecutor.Progress);
                    // Progress indexes the command array; any exception while updating the form is
                    // logged and polling goes on.
                    mProgressForm.ChangeCurrentSQL(mSQLCommands[sqlExecutor.Progress].Trim());

                    mProgressForm.Refresh();
                    Application.DoEvents();
                    // Polls about ten times a second.
                    Thread.Sleep(100);
                }
                catch (Exception e)
                {
                    logger.Log(e.Message);
                }
            }

            // Join makes UpdateIsSuccessful read only after the worker has finished.
            executorThread.Join();
            if (sqlExecutor.UpdateIsSuccessful)
            {
                logger.Log("Успешно обновяване.");
                logger.LogEnd();
                logger.CloseLogger();
                mProgressForm.Close();
                return 0;
            }
            else
            {
                logger.LogError("Неуспешно обновяване.");
                logger.CloseLogger();
                mProgressForm.Close();
                return 1;
            }
        }
        #endregion
    }
}
