// Part of the SQL Server stand-in: one client connection speaking TDS 7.x (pre-login without encryption, login7, SQL batch,
// RPC sp_executesql, transaction manager requests), answering with result sets, DONE and ERROR tokens.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    partial class Session
    {
        static int lastSpid = 50;
        readonly TcpClient client;
        readonly Stream stream;
        internal readonly int Spid = Interlocked.Increment(ref lastSpid);
        internal string DatabaseName = "master";
        string loginDatabase = "master";
        byte status;
        SqlCeConnection db;
        SqlCeTransaction transaction;
        long transactionId;
        bool tds72 = true;
        int packetSize = 4096;
        readonly MemoryStream output = new MemoryStream();

        public Session(TcpClient client) { this.client = client; stream = client.GetStream(); }

        public void Run()
        {
            try
            {
                byte type;
                byte[] m;
                while ((m = ReadMessage(out type)) != null)
                {
                    output.SetLength(0);
                    // a pooled connection taken again: back to the login's database
                    if ((status & 0x18) != 0 && type != 0x10 && type != 0x12 && !DatabaseName.Equals(loginDatabase, StringComparison.OrdinalIgnoreCase))
                    {
                        string name = Databases.Find(loginDatabase);
                        if (name != null) Use(name);
                    }
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: if (!Login(m)) { Flush(); return; } break;
                        case 0x01: Batch(Encoding.Unicode.GetString(m, Headers(m), m.Length - Headers(m)), new List<SqlCeParameter>()); break;
                        case 0x03: Rpc(m); break;
                        case 0x0E: TransactionRequest(m); break;
                        case 0x06: Done(0x0020, 0, false); break;
                        default: Error(50000, "Unsupported request " + type); Done(0x0002, 0, false); break;
                    }
                    Flush();
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                string v;
                Program.Sessions.TryRemove(this, out v);
                if (transaction != null) try { transaction.Rollback(); } catch { }
                if (db != null) db.Close();
                client.Close();
            }
        }

        // ---- packets
        byte[] ReadMessage(out byte type)
        {
            var body = new MemoryStream();
            type = 0;
            var h = new byte[8];
            while (true)
            {
                if (!ReadFull(h, 8)) return null;
                if (body.Length == 0) status = h[1];
                type = h[0];
                int len = (h[2] << 8) | h[3];
                var data = new byte[len - 8];
                if (!ReadFull(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((h[1] & 1) != 0) return body.ToArray();
            }
        }

        bool ReadFull(byte[] b, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = stream.Read(b, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        void Flush()
        {
            byte[] all = output.ToArray();
            int max = packetSize - 8, pos = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, all.Length - pos);
                var p = new byte[n + 8];
                p[0] = 0x04; p[1] = (byte)(pos + n >= all.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = id++;
                Buffer.BlockCopy(all, pos, p, 8, n);
                stream.Write(p, 0, p.Length);
                pos += n;
            } while (pos < all.Length);
            stream.Flush();
            output.SetLength(0);
        }

        // TDS 7.2+: requests begin with ALL_HEADERS (total length first)
        int Headers(byte[] m) { return tds72 && m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0; }

        // ---- writing
        void B(int v) { output.WriteByte((byte)v); }
        void U16(int v) { B(v); B(v >> 8); }
        void I32(int v) { output.Write(BitConverter.GetBytes(v), 0, 4); }
        void I64(long v) { output.Write(BitConverter.GetBytes(v), 0, 8); }
        void Bytes(byte[] b) { output.Write(b, 0, b.Length); }
        void BVarChar(string s) { B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        // a token with a USHORT length before its body
        void Token(int token, Action body)
        {
            B(token);
            long at = output.Position;
            U16(0);
            body();
            long end = output.Position;
            output.Position = at;
            U16((int)(end - at - 2));
            output.Position = end;
        }

        // curcmd 0xC1 (SELECT) counts rows read; others count rows affected
        void Done(int status, long count, bool more, int curcmd = 0xC1)
        {
            B(0xFD); U16(status | (more ? 1 : 0)); U16(curcmd);
            if (tds72) I64(count); else I32((int)count);
        }

        void Error(int number, string message, int token = 0xAA, int cls = 16)
        {
            Token(token, () =>
            {
                I32(number); B(1); B(cls); UsVarChar(message.Length > 4000 ? message.Substring(0, 4000) : message);
                // The server name is fixed, the procedure name empty and the line number always 1.
                BVarChar("127.0.0.1"); BVarChar("");
                if (tds72) I32(1); else U16(1);
            });
        }

        void EnvChange(int type, string newValue, string oldValue) { Token(0xE3, () => { B(type); BVarChar(newValue); BVarChar(oldValue); }); }

        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        // ---- pre-login and login
        void PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS; then the terminator
            byte[] data = { 11, 0, 0x1B, 0x59, 0, 0,  0x02,  0,  0, 0, 0, 0,  0 };
            int[] lengths = { 6, 1, 1, 4, 1 };
            int offset = 5 * 5 + 1;
            for (int i = 0; i < 5; i++)
            {
                B(i); B(offset >> 8); B(offset); B(lengths[i] >> 8); B(lengths[i]);
                offset += lengths[i];
            }
            B(0xFF);
            output.Write(data, 0, data.Length);
        }

        bool Login(byte[] m)
        {
            uint version = BitConverter.ToUInt32(m, 4);
            tds72 = (version >> 24) >= 0x72;
            int requested = BitConverter.ToInt32(m, 8);
            if (requested >= 512 && requested <= 32767) packetSize = requested;
            // The password in the login record is neither read nor checked, so any user name logs
            // in; SQL Server authenticates it.
            string user = LoginString(m, 40), app = LoginString(m, 48), database = LoginString(m, 68);
            string name = Databases.Find(database);
            if (name == null)
            {
                Error(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.", 0xAA, 11);
                Error(18456, "Login failed for user '" + user + "'.", 0xAA, 14);
                Done(0x0002, 0, false);
                return false;
            }
            Use(name);
            loginDatabase = name;
            Program.Sessions[this] = user.Length > 0 ? user : Environment.UserName;
            EnvChange(1, name, "master");
            // The collation sent is always this fixed one, even for a database created with a
            // case-sensitive collation.
            Token(0xE3, () => { B(7); B(5); Bytes(Collation); B(0); });
            Error(5701, "Changed database context to '" + name + "'.", 0xAB, 0);
            Token(0xAD, () =>
            {
                B(1);
                B((int)(version >> 24)); B((int)(version >> 16)); B((int)(version >> 8)); B((int)version);
                BVarChar("Microsoft SQL Server");
                B(11); B(0); B(0x1B); B(0x59);
            });
            EnvChange(4, packetSize.ToString(), packetSize.ToString());
            Done(0, 0, false);
            return true;
        }

        static string LoginString(byte[] m, int at)
        {
            int offset = BitConverter.ToUInt16(m, at), length = BitConverter.ToUInt16(m, at + 2);
            return length == 0 ? "" : Encoding.Unicode.GetString(m, offset, length * 2);
        }

        void Use(string name)
        {
            if (transaction != null) { transaction.Rollback(); transaction = null; }
            if (db != null) db.Close();
            db = Databases.Open(name);
            DatabaseName = name;
        }

        // ---- transaction manager requests: begin, commit, rollback
        void TransactionRequest(byte[] m)
        {
            int at = Headers(m);
            int request = BitConverter.ToUInt16(m, at);
            try
            {
                switch (request)
                {
                    case 5: Begin(); break;
                    case 7: End(true); break;
                    // Transaction manager requests other than begin, commit and rollback, such as
                    // save points or distributed enlistment, get a plain DONE and have no effect.
                    case 8: End(false); break;
                    default: break;
                }
                Done(0, 0, false);
            }
            catch (Exception e) { Fail(e); }
        }

        void Begin()
        {
            // Transactions do not nest here: a second begin fails, whereas SQL Server raises
            // @@TRANCOUNT and only the outermost commit takes effect.
            if (transaction != null) throw new ServerError(50000, "A transaction is already open on this connection.");
            transaction = db.BeginTransaction();
            transactionId++;
            Token(0xE3, () => { B(8); B(8); I64(transactionId); B(0); });
        }

        void End(bool commit)
        {
            if (transaction == null) throw new ServerError(3902, "The " + (commit ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (commit) transaction.Commit(); else transaction.Rollback();
            transaction = null;
            Token(0xE3, () => { B(commit ? 9 : 10); B(0); B(8); I64(transactionId); });
        }

        void Fail(Exception e)
        {
            int number = e is ServerError ? ((ServerError)e).Number : e is SqlCeException ? ((SqlCeException)e).NativeError : 50000;
            Error(number == 0 ? 50000 : number, e.Message);
            Done(0x0002, 0, false);
        }
    }
}
