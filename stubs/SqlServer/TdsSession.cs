// Stand-in for SQL Server: one client's session. Reads TDS requests (PRELOGIN, LOGIN7, SQL
// batches, sp_executesql RPCs), runs them on the session's SQLite database and answers with the
// tokens that Mono's SqlClient reads. BACKUP, RESTORE and "use" act on the attached files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    class TdsSession
    {
        private const byte PacketBatch = 1, PacketRpc = 3, PacketReply = 4, PacketAttention = 6, PacketLogin = 16, PacketPrelogin = 18;
        private const byte StatusEndOfMessage = 0x01, StatusResetConnection = 0x08;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        /// <summary>
        /// The packet size is fixed: Login reports 4096 as both new and old value, and Send splits
        /// replies at it, whatever size the client's login asked for, where SQL Server takes the
        /// requested size.
        /// </summary>
        private const int PacketSize = 4096;
        private const string Master = "master";
        // Cyrillic_General_CI_AS: LCID 0x419 with the ignore-case, -kana and -width flags.
        private static readonly byte[] Collation = { 0x19, 0x04, 0xD0, 0x00, 0x00 };

        private static readonly Regex UseRegex = new Regex(@"^\s*use\s+(\S+?)\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex BackupRegex = new Regex(@"^\s*backup\s+database\s+(\S+)\s+to\s+disk\s*=\s*(\S+?)\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex DbNameRegex = new Regex(@"\bDB_NAME\s*\(\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex RestoreRegex = new Regex(@"^\s*restore\s+database\s+(\S+)\s+from\s+disk\s*=\s*(\S+)(\s+with\s+replace)?\s*;?\s*$", RegexOptions.IgnoreCase);

        private readonly TdsServer mServer;
        private readonly Stream mStream;
        private readonly MemoryStream mReply = new MemoryStream();
        private readonly BinaryWriter mOut;
        private byte mPacketId;
        private string mLoginDatabase;
        private string mDatabase;
        private SqliteConnection mConnection;

        public TdsSession(TdsServer aServer, Stream aStream)
        {
            mServer = aServer;
            mStream = aStream;
            mOut = new BinaryWriter(mReply, Encoding.Unicode);
        }

        public void Run()
        {
            byte type, status;
            byte[] message;
            try
            {
                while (ReadMessage(out type, out status, out message))
                {
                    // A reset only reopens the login database when a use changed it; SQL Server's
                    // reset also drops temporary tables and resets SET options, while here a
                    // connection whose database did not change keeps all its SQLite state.
                    if ((status & StatusResetConnection) != 0 && mDatabase != mLoginDatabase)
                        Open(mLoginDatabase);
                    switch (type)
                    {
                        case PacketPrelogin:
                            Prelogin();
                            break;
                        case PacketLogin:
                            if (!Login(message))
                            {
                                Send();
                                return;
                            }
                            break;
                        case PacketBatch:
                            Execute(Encoding.Unicode.GetString(message, HeadersLength(message), message.Length - HeadersLength(message)), null);
                            break;
                        case PacketRpc:
                            Rpc(message);
                            break;
                        // Each request has already run to its end before the next is read, so an
                        // attention cancels nothing and only gets its acknowledging DONE.
                        case PacketAttention:
                            Done(DoneAttention, 0, 0);
                            break;
                        default:
                            Error(0, 16, "The stand-in does not handle TDS requests of type " + type + ".");
                            Done(DoneError, 0, 0);
                            break;
                    }
                    Send();
                }
            }
            finally
            {
                if (mConnection != null)
                    mConnection.Dispose();
            }
        }

        #region Requests
        private void Prelogin()
        {
            // Options VERSION, ENCRYPTION (not supported: the session stays in clear text),
            // INSTOPT and MARS, each as token, offset and length, then their data.
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            byte[][] data = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                mOut.Write(tokens[i]);
                mOut.Write(BigEndian(offset));
                mOut.Write(BigEndian(data[i].Length));
                offset += data[i].Length;
            }
            mOut.Write((byte)0xFF);
            foreach (byte[] d in data)
                mOut.Write(d);
        }

        /// <summary>
        /// Only the database and attach-file fields of the login are read: user name and password
        /// are never checked, so any login naming a known database or an existing file succeeds,
        /// unlike SQL Server, which authenticates it.
        /// </summary>
        private bool Login(byte[] aLogin)
        {
            string database = LoginField(aLogin, 68);
            string attach = LoginField(aLogin, 82).Replace('\\', '/');
            string name;
            if (attach.Length > 0)
            {
                if (!File.Exists(attach))
                {
                    Error(5120, 16, String.Format("Unable to attach the database file \"{0}\": the file does not exist.", attach));
                    Done(DoneError, 0, 0);
                    return false;
                }
                name = mServer.Attach(attach);
            }
            else if (database.Length == 0 || database.Equals(Master, StringComparison.OrdinalIgnoreCase))
                name = Master;
            else if (mServer.FileOf(database) != null)
                name = database;
            else
            {
                Error(4060, 11, String.Format("Cannot open database \"{0}\" requested by the login.", database));
                Done(DoneError, 0, 0);
                return false;
            }

            mLoginDatabase = name;
            Open(name);
            EnvChange(1, Varchar(name), Varchar(Master));
            EnvChange(7, Varbyte(Collation), Varbyte(new byte[0]));
            EnvChange(4, Varchar(PacketSize.ToString()), Varchar(PacketSize.ToString()));
            Token(0xAD, w =>
            {
                w.Write((byte)1);
                // TDS 7.4, sent most significant byte first.
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                w.Write(Varchar("SQL Server stand-in"));
                w.Write(new byte[] { 11, 0, 0, 0 });
            });
            Done(0, 0, 0);
            return true;
        }

        private void Rpc(byte[] aRpc)
        {
            int pos = HeadersLength(aRpc);
            ushort nameLength = U16(aRpc, ref pos);
            string procedure;
            if (nameLength == 0xFFFF)
                procedure = U16(aRpc, ref pos) == 10 ? "sp_executesql" : "#";
            else
            {
                procedure = Encoding.Unicode.GetString(aRpc, pos, nameLength * 2);
                pos += nameLength * 2;
            }
            pos += 2;
            // Only sp_executesql, by name or by procedure id 10, is run; any other procedure,
            // which SQL Server would execute, gets error 2812.
            if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Error(2812, 16, String.Format("Could not find stored procedure '{0}'.", procedure));
                Done(DoneError, 0, 0);
                return;
            }

            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            try
            {
                while (pos < aRpc.Length)
                {
                    string name = Encoding.Unicode.GetString(aRpc, pos + 1, aRpc[pos] * 2);
                    pos += 1 + aRpc[pos] * 2 + 1;
                    parameters.Add(new KeyValuePair<string, object>(name, ReadValue(aRpc, ref pos)));
                }
            }
            catch (NotSupportedException e)
            {
                Error(0, 16, e.Message);
                Done(DoneError, 0, 0);
                return;
            }
            // The statement, then the declarations, then the values.
            Execute((string)parameters[0].Value, parameters.GetRange(Math.Min(2, parameters.Count), Math.Max(0, parameters.Count - 2)));
        }

        private void Execute(string aSql, List<KeyValuePair<string, object>> aParameters)
        {
            Match match;
            // Apart from use, BACKUP and RESTORE of exactly the shapes the patterns match, every
            // statement goes to SQLite as written with only DB_NAME() rewritten, so it must be
            // SQLite SQL; T-SQL that SQLite does not know fails with error 50000 instead of
            // running as on SQL Server.
            if ((match = UseRegex.Match(aSql)).Success)
                Use(Resolve(match.Groups[1].Value, aParameters));
            else if ((match = BackupRegex.Match(aSql)).Success)
                Backup(Resolve(match.Groups[1].Value, aParameters), Resolve(match.Groups[2].Value, aParameters));
            else if ((match = RestoreRegex.Match(aSql)).Success)
                Restore(Resolve(match.Groups[1].Value, aParameters), Resolve(match.Groups[2].Value, aParameters));
            else if (aSql.Trim().Length == 0)
                Done(0, 0, 0);
            else
                RunOnSqlite(DbNameRegex.Replace(aSql, "(SELECT db_name FROM sys.session)"), aParameters);
        }

        private void Use(string aName)
        {
            string file;
            if (!aName.Equals(Master, StringComparison.OrdinalIgnoreCase) && !Attached(aName, out file))
                return;
            string old = mDatabase;
            Open(aName.Equals(Master, StringComparison.OrdinalIgnoreCase) ? Master : aName);
            EnvChange(1, Varchar(mDatabase), Varchar(old));
            Done(0, 0, 0);
        }

        private void Backup(string aName, string aBackupFile)
        {
            string file;
            if (!Attached(aName, out file))
                return;
            try
            {
                // Mono's File.Copy would copy into a folder of that name.
                if (Directory.Exists(aBackupFile))
                    throw new IOException("that is a folder.");
                // The backup is a plain copy of the SQLite file, not a SQL Server backup set, so
                // only this stub's RESTORE can read it back.
                File.Copy(file, aBackupFile, true);
                Done(0, 0, 0);
            }
            catch (Exception e)
            {
                Error(3201, 16, String.Format("Cannot write the backup file '{0}': {1}", aBackupFile, e.Message));
                Done(DoneError, 0, 0);
            }
        }

        /// <summary>
        /// Writes the backup over the database file in place, so that sessions that hold it open
        /// read the restored content.
        /// </summary>
        private void Restore(string aName, string aBackupFile)
        {
            string file;
            if (!Attached(aName, out file))
                return;
            if (!File.Exists(aBackupFile ?? String.Empty))
            {
                Error(3201, 16, String.Format("Cannot open the backup file '{0}'.", aBackupFile));
                Done(DoneError, 0, 0);
                return;
            }
            // WITH REPLACE is matched but never read, so the restore always overwrites, even while
            // other sessions hold the file open, where SQL Server needs exclusive access to the
            // database.
            using (FileStream source = File.OpenRead(aBackupFile))
            using (FileStream target = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                source.CopyTo(target);
            Done(0, 0, 0);
        }

        /// <summary>
        /// The file of the named database; answers an error when no such database is attached.
        /// </summary>
        private bool Attached(string aName, out string aFile)
        {
            aFile = String.IsNullOrEmpty(aName) ? null : mServer.FileOf(aName);
            if (aFile != null)
                return true;
            Error(911, 16, String.Format("Database '{0}' is not attached to this server.", aName));
            Done(DoneError, 0, 0);
            return false;
        }

        private void RunOnSqlite(string aSql, List<KeyValuePair<string, object>> aParameters)
        {
            try
            {
                using (SqliteCommand command = new SqliteCommand(aSql, mConnection))
                {
                    if (aParameters != null)
                        foreach (KeyValuePair<string, object> parameter in aParameters)
                            command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount > 0)
                                Result(reader);
                        }
                        while (reader.NextResult());
                        int changed = reader.RecordsAffected;
                        Done(changed < 0 ? (ushort)0 : DoneCount, 0, Math.Max(0, changed));
                    }
                }
            }
            catch (SqliteException e)
            {
                Error(50000, 16, e.Message);
                Done(DoneError, 0, 0);
            }
        }
        #endregion

        #region Results
        /// <summary>
        /// One result set: a column is a bigint when all its values are integers, a float when
        /// all are numbers, else nvarchar(max).
        /// </summary>
        private void Result(SqliteDataReader aReader)
        {
            int count = aReader.FieldCount;
            List<object[]> rows = new List<object[]>();
            while (aReader.Read())
            {
                object[] row = new object[count];
                aReader.GetValues(row);
                rows.Add(row);
            }
            char[] kinds = new char[count];
            for (int c = 0; c < count; c++)
            {
                kinds[c] = 'S';
                bool any = false, integers = true, numbers = true;
                foreach (object[] row in rows)
                {
                    if (row[c] is DBNull || row[c] == null)
                        continue;
                    any = true;
                    TypeCode code = Type.GetTypeCode(row[c].GetType());
                    integers &= code >= TypeCode.SByte && code <= TypeCode.UInt64 || code == TypeCode.Boolean;
                    numbers &= code >= TypeCode.SByte && code <= TypeCode.Decimal || code == TypeCode.Boolean;
                }
                if (any && integers)
                    kinds[c] = 'I';
                else if (any && numbers)
                    kinds[c] = 'F';
            }

            // Each column goes with user type 0, only the nullable flag and a type inferred from
            // its values rather than a declared one, so a DateTime value, for example, arrives as
            // nvarchar text where SQL Server would send datetime.
            mOut.Write((byte)0x81);
            mOut.Write((ushort)count);
            for (int c = 0; c < count; c++)
            {
                mOut.Write(0);
                mOut.Write((ushort)0x0001);
                if (kinds[c] == 'S')
                {
                    mOut.Write((byte)0xE7);
                    mOut.Write((ushort)0xFFFF);
                    mOut.Write(Collation);
                }
                else
                {
                    mOut.Write(kinds[c] == 'I' ? (byte)0x26 : (byte)0x6D);
                    mOut.Write((byte)8);
                }
                mOut.Write(Varchar(aReader.GetName(c) ?? String.Empty));
            }
            foreach (object[] row in rows)
            {
                mOut.Write((byte)0xD1);
                for (int c = 0; c < count; c++)
                    WriteValue(kinds[c], row[c] is DBNull ? null : row[c]);
            }
            Done(DoneMore | DoneCount, 0xC1, rows.Count);
        }

        private void WriteValue(char aKind, object aValue)
        {
            if (aKind == 'S')
            {
                if (aValue == null)
                {
                    mOut.Write(ulong.MaxValue);
                    return;
                }
                // nvarchar(max) goes as one chunk, then the terminator.
                string text = aValue is DateTime
                    ? ((DateTime)aValue).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture)
                    : Convert.ToString(aValue, CultureInfo.InvariantCulture);
                byte[] bytes = Encoding.Unicode.GetBytes(text);
                mOut.Write((ulong)bytes.Length);
                if (bytes.Length > 0)
                {
                    mOut.Write(bytes.Length);
                    mOut.Write(bytes);
                }
                mOut.Write(0);
            }
            else if (aValue == null)
                mOut.Write((byte)0);
            else
            {
                mOut.Write((byte)8);
                if (aKind == 'I')
                    mOut.Write(Convert.ToInt64(aValue, CultureInfo.InvariantCulture));
                else
                    mOut.Write(Convert.ToDouble(aValue, CultureInfo.InvariantCulture));
            }
        }

        private void Error(int aNumber, byte aClass, string aMessage)
        {
            Token(0xAA, w =>
            {
                w.Write(aNumber);
                w.Write((byte)1);
                w.Write(aClass);
                w.Write((ushort)aMessage.Length);
                w.Write(Encoding.Unicode.GetBytes(aMessage));
                w.Write(Varchar("stand-in"));
                w.Write(Varchar(String.Empty));
                w.Write(1);
            });
        }

        private void Done(ushort aStatus, ushort aCommand, long aCount)
        {
            mOut.Write((byte)0xFD);
            mOut.Write(aStatus);
            mOut.Write(aCommand);
            mOut.Write(aCount);
        }

        private void EnvChange(byte aType, byte[] aNew, byte[] aOld)
        {
            Token(0xE3, w =>
            {
                w.Write(aType);
                w.Write(aNew);
                w.Write(aOld);
            });
        }

        /// <summary>
        /// A token whose body follows its length.
        /// </summary>
        private void Token(byte aToken, Action<BinaryWriter> aBody)
        {
            MemoryStream body = new MemoryStream();
            aBody(new BinaryWriter(body));
            mOut.Write(aToken);
            mOut.Write((ushort)body.Length);
            mOut.Write(body.ToArray());
        }
        #endregion

        #region Database
        /// <summary>
        /// Makes the named database the session's own. master is an empty in-memory database.
        /// sys.database_files answers the file and its logical name, the file's name without
        /// extension; DB_NAME() reads the database's name from sys.session.
        /// </summary>
        private void Open(string aName)
        {
            // Beyond sys.database_files and sys.session, no SQL Server catalog view exists, so
            // other queries against sys fail.
            if (mConnection != null)
                mConnection.Dispose();
            string file = aName == Master ? String.Empty : mServer.FileOf(aName);
            mConnection = new SqliteConnection("Data Source=" + (aName == Master ? ":memory:" : file));
            mConnection.Open();
            using (SqliteCommand command = new SqliteCommand("ATTACH DATABASE ':memory:' AS sys; CREATE TABLE sys.database_files (name TEXT, physical_name TEXT); INSERT INTO sys.database_files VALUES (@name, @file); CREATE TABLE sys.session (db_name TEXT); INSERT INTO sys.session VALUES (@database);", mConnection))
            {
                command.Parameters.AddWithValue("@name", aName == Master ? Master : Path.GetFileNameWithoutExtension(file));
                command.Parameters.AddWithValue("@database", aName);
                command.Parameters.AddWithValue("@file", file);
                command.ExecuteNonQuery();
            }
            mDatabase = aName;
        }

        private static string Resolve(string aToken, List<KeyValuePair<string, object>> aParameters)
        {
            if (aToken.StartsWith("@"))
            {
                if (aParameters != null)
                    foreach (KeyValuePair<string, object> parameter in aParameters)
                        if (parameter.Key.Equals(aToken, StringComparison.OrdinalIgnoreCase))
                            return Convert.ToString(parameter.Value, CultureInfo.InvariantCulture);
                return null;
            }
            if (aToken.StartsWith("[") && aToken.EndsWith("]"))
                return aToken.Substring(1, aToken.Length - 2).Replace("]]", "]");
            if (aToken.StartsWith("'") && aToken.EndsWith("'"))
                return aToken.Substring(1, aToken.Length - 2).Replace("''", "'");
            return aToken;
        }
        #endregion

        #region Wire
        private bool ReadMessage(out byte aType, out byte aStatus, out byte[] aMessage)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            aType = aStatus = 0;
            bool first = true;
            do
            {
                if (!ReadFully(header, 8))
                {
                    aMessage = null;
                    return false;
                }
                if (first)
                {
                    aType = header[0];
                    aStatus = header[1];
                    first = false;
                }
                byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(payload, payload.Length))
                {
                    aMessage = null;
                    return false;
                }
                message.Write(payload, 0, payload.Length);
            }
            while ((header[1] & StatusEndOfMessage) == 0);
            aMessage = message.ToArray();
            return true;
        }

        private bool ReadFully(byte[] aBuffer, int aCount)
        {
            int done = 0;
            while (done < aCount)
            {
                int read = mStream.Read(aBuffer, done, aCount - done);
                if (read <= 0)
                    return false;
                done += read;
            }
            return true;
        }

        /// <summary>
        /// Sends what the reply holds as packets of at most PacketSize bytes.
        /// </summary>
        private void Send()
        {
            mOut.Flush();
            byte[] reply = mReply.ToArray();
            int pos = 0;
            do
            {
                int length = Math.Min(PacketSize - 8, reply.Length - pos);
                byte[] packet = new byte[length + 8];
                packet[0] = PacketReply;
                packet[1] = pos + length == reply.Length ? StatusEndOfMessage : (byte)0;
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                // Every session sends 51 as the server process id in the packet header, where SQL
                // Server gives each session its own.
                packet[5] = 51;
                packet[6] = ++mPacketId;
                Array.Copy(reply, pos, packet, 8, length);
                mStream.Write(packet, 0, packet.Length);
                pos += length;
            }
            while (pos < reply.Length);
            mReply.SetLength(0);
        }

        /// <summary>
        /// Only nvarchar, intn, floatn and bitn parameters are read; any other type, such as a date
        /// or decimal, stops the request with an error, though SQL Server accepts them.
        /// </summary>
        private object ReadValue(byte[] aData, ref int aPos)
        {
            byte type = aData[aPos++];
            switch (type)
            {
                case 0xE7:
                    ushort max = U16(aData, ref aPos);
                    aPos += 5;
                    byte[] text = max == 0xFFFF ? ReadPlp(aData, ref aPos) : ReadShortBytes(aData, ref aPos);
                    return text == null ? null : Encoding.Unicode.GetString(text);
                case 0x26:
                case 0x6D:
                case 0x68:
                    aPos++;
                    int length = aData[aPos++];
                    aPos += length;
                    if (length == 0)
                        return null;
                    if (type == 0x68)
                        return aData[aPos - 1] != 0;
                    if (type == 0x6D)
                        return length == 4 ? BitConverter.ToSingle(aData, aPos - 4) : BitConverter.ToDouble(aData, aPos - 8);
                    return length == 1 ? aData[aPos - 1] : length == 2 ? BitConverter.ToInt16(aData, aPos - 2)
                        : length == 4 ? BitConverter.ToInt32(aData, aPos - 4) : BitConverter.ToInt64(aData, aPos - 8);
                default:
                    throw new NotSupportedException(String.Format("The stand-in does not take parameters of TDS type 0x{0:X2}.", type));
            }
        }

        private static byte[] ReadShortBytes(byte[] aData, ref int aPos)
        {
            ushort length = U16(aData, ref aPos);
            if (length == 0xFFFF)
                return null;
            byte[] bytes = new byte[length];
            Array.Copy(aData, aPos, bytes, 0, length);
            aPos += length;
            return bytes;
        }

        private static byte[] ReadPlp(byte[] aData, ref int aPos)
        {
            ulong total = BitConverter.ToUInt64(aData, aPos);
            aPos += 8;
            if (total == ulong.MaxValue)
                return null;
            MemoryStream bytes = new MemoryStream();
            int chunk;
            while ((chunk = BitConverter.ToInt32(aData, aPos)) != 0)
            {
                bytes.Write(aData, aPos + 4, chunk);
                aPos += 4 + chunk;
            }
            aPos += 4;
            return bytes.ToArray();
        }

        private static int HeadersLength(byte[] aMessage)
        {
            return BitConverter.ToInt32(aMessage, 0);
        }

        private static string LoginField(byte[] aLogin, int aPos)
        {
            int offset = BitConverter.ToUInt16(aLogin, aPos);
            int length = BitConverter.ToUInt16(aLogin, aPos + 2);
            return Encoding.Unicode.GetString(aLogin, offset, length * 2);
        }

        private static ushort U16(byte[] aData, ref int aPos)
        {
            aPos += 2;
            return BitConverter.ToUInt16(aData, aPos - 2);
        }

        private static byte[] BigEndian(int aValue)
        {
            return new byte[] { (byte)(aValue >> 8), (byte)aValue };
        }

        private static byte[] Varchar(string aText)
        {
            byte[] bytes = new byte[1 + aText.Length * 2];
            bytes[0] = (byte)aText.Length;
            Encoding.Unicode.GetBytes(aText, 0, aText.Length, bytes, 1);
            return bytes;
        }

        private static byte[] Varbyte(byte[] aBytes)
        {
            byte[] bytes = new byte[1 + aBytes.Length];
            bytes[0] = (byte)aBytes.Length;
            aBytes.CopyTo(bytes, 1);
            return bytes;
        }
        #endregion
    }
}
