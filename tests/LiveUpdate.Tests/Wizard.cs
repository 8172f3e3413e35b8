using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Jalberia.Hippocrates.LiveUpdate;
using Mono.Data.Sqlite;
using SqlServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LiveUpdate.Tests
{
    /// <summary>
    /// The install folder that LiveUpdateForm sees from the test executable: the parent of the
    /// output folder, holding Server/web.config and Server/App_Data.
    /// </summary>
    static class Wizard
    {
        public static readonly string ApplicationPath =
            Directory.GetParent(Path.GetDirectoryName(Application.ExecutablePath)).FullName;
        public static readonly string DataFolder = Path.Combine(ApplicationPath, "Server", "App_Data");
        public static readonly string DatabaseFile = Path.Combine(DataFolder, "hippocrates.mdf");

        private static TdsServer sServer;

        /// <summary>
        /// The SQL Server stand-in, started in this process on a free port.
        /// </summary>
        public static int ServerPort
        {
            get
            {
                if (sServer == null)
                {
                    sServer = new TdsServer(0);
                    sServer.Start();
                }
                return sServer.Port;
            }
        }

        /// <summary>
        /// Prepares for the stand-in and makes the example database.
        /// </summary>
        public static void PrepareWithDatabase()
        {
            Prepare(ServerPort);
            Query(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example-db.sql")));
        }

        /// <summary>
        /// Runs SQL on the database file directly and returns the first value.
        /// </summary>
        public static object Query(string aSql)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + DatabaseFile))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(aSql, connection))
                    return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Makes an update package in the working folder: dbupdate.sql in Windows-1251, then the
        /// other entries as name and text pairs.
        /// </summary>
        public static string Package(string aScript, params string[] aEntries)
        {
            string file = Path.Combine(Environment.CurrentDirectory, "update.zip");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(file)))
            {
                AddEntry(zip, "dbupdate.sql", Encoding.GetEncoding(1251).GetBytes(aScript));
                for (int i = 0; i + 1 < aEntries.Length; i += 2)
                    AddEntry(zip, aEntries[i], Encoding.UTF8.GetBytes(aEntries[i + 1]));
            }
            return file;
        }

        private static void AddEntry(ZipOutputStream aZip, string aName, byte[] aData)
        {
            aZip.PutNextEntry(new ZipEntry(aName));
            aZip.Write(aData, 0, aData.Length);
            aZip.CloseEntry();
        }

        /// <summary>
        /// Writes the shipped web.config with the given port, removes the database file and makes
        /// a fresh working folder for dbupdate.log.
        /// </summary>
        public static void Prepare(int aPort)
        {
            // Pooled sessions would keep the previous test's database file open.
            SqlConnection.ClearAllPools();
            Directory.CreateDirectory(DataFolder);
            string config = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web.config"));
            File.WriteAllText(Path.Combine(ApplicationPath, "Server", "web.config"), config.Replace(",14330;", "," + aPort + ";"));
            foreach (string file in Directory.GetFileSystemEntries(DataFolder))
                if (Directory.Exists(file)) Directory.Delete(file, true); else File.Delete(file);
            string work = Path.Combine(Path.GetTempPath(), "liveupdate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            Environment.CurrentDirectory = work;
            Program.ZIP_File = String.Empty;
        }

        public static int UnusedPort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static T Get<T>(object aOwner, string aField)
        {
            return (T)aOwner.GetType().GetField(aField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aOwner);
        }

        /// <summary>
        /// Runs the action while a watcher answers every message box that opens with the given
        /// result. Returns the texts of the boxes answered.
        /// </summary>
        public static string Answering(DialogResult aAnswer, Action aAction)
        {
            string seen = String.Empty;
            bool done = false;
            Thread watcher = new Thread(() =>
            {
                while (!Volatile.Read(ref done))
                {
                    foreach (Form form in Application.OpenForms.Cast())
                    {
                        if (form.GetType().Name != "MessageBoxForm" || !form.Visible)
                            continue;
                        try
                        {
                            form.Invoke(new MethodInvoker(() =>
                            {
                                if (!form.Visible) return;
                                seen += MessageText(form) + "\n";
                                form.DialogResult = aAnswer;
                            }));
                        }
                        catch (ObjectDisposedException) { }
                        catch (InvalidOperationException) { }
                    }
                    Thread.Sleep(50);
                }
            });
            watcher.IsBackground = true;
            watcher.Start();
            try
            {
                aAction();
            }
            finally
            {
                Volatile.Write(ref done, true);
                watcher.Join();
            }
            return seen;
        }

        private static string MessageText(Form aBox)
        {
            FieldInfo field = aBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field == null ? aBox.Text : aBox.Text + ": " + field.GetValue(aBox);
        }

        private static System.Collections.Generic.List<Form> Cast(this FormCollection aForms)
        {
            System.Collections.Generic.List<Form> list = new System.Collections.Generic.List<Form>();
            lock (aForms)
            {
                foreach (Form form in aForms)
                    list.Add(form);
            }
            return list;
        }
    }
}
