// Stand-in for SQL Server: listens on 127.0.0.1 and speaks the part of TDS 7.4 that Mono's
// SqlClient uses, handing the SQL to SQLite (see TdsSession). Each attached database is a SQLite
// file, named as SQL Server names a database attached without a name: by the file's path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public class TdsServer
    {
        private readonly TcpListener mListener;
        private readonly Dictionary<string, string> mDatabases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Port 0 takes a free one; Port then tells which.
        /// </summary>
        public TdsServer(int aPort)
        {
            mListener = new TcpListener(IPAddress.Loopback, aPort);
        }

        public int Port
        {
            get { return ((IPEndPoint)mListener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            mListener.Start();
            Thread accept = new Thread(Accept);
            accept.IsBackground = true;
            accept.Start();
        }

        /// <summary>
        /// Registers an attached file under its path and returns that name.
        /// </summary>
        internal string Attach(string aFile)
        {
            lock (mDatabases)
                mDatabases[aFile] = aFile;
            return aFile;
        }

        /// <summary>
        /// The file of an attached database, or null for an unknown name.
        /// </summary>
        internal string FileOf(string aName)
        {
            string file;
            lock (mDatabases)
                return mDatabases.TryGetValue(aName, out file) ? file : null;
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = mListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Thread session = new Thread(() =>
                {
                    try
                    {
                        new TdsSession(this, client.GetStream()).Run();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        client.Close();
                    }
                });
                session.IsBackground = true;
                session.Start();
            }
        }

        public static void Main(string[] args)
        {
            TdsServer server = new TdsServer(int.Parse(args[0]));
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}", server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
