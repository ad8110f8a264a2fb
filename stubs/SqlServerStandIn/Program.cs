// Stand-in for Microsoft SQL Server (not the real engine). It answers the part of the TDS 7.4 protocol
// that System.Data.SqlClient uses for RuchTowarow (PRELOGIN without encryption, LOGIN7, SQL batches,
// results and errors) and hands every batch, turned into MariaDB's dialect, to MariaDB.
// Settings: --port N (default 14330), --mariadb host[:port] (default localhost:3306).
// The login's user, password and database (Initial Catalog) open the MariaDB connection.
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

static class Program
{
	public static string MariaHost = "localhost";
	public static uint MariaPort = 3306;

	static void Main(string[] args)
	{
		int port = 14330;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			if (args[i] == "--mariadb")
			{
				string[] hp = args[i + 1].Split(':');
				MariaHost = hp[0];
				if (hp.Length > 1) MariaPort = uint.Parse(hp[1]);
			}
		}
		var listener = new TcpListener(IPAddress.IPv6Any, port);
		listener.Server.DualMode = true;
		listener.Start();
		Console.WriteLine("SQL Server stand-in on port " + port + ", MariaDB at " + MariaHost + ":" + MariaPort);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
		}
	}
}

/// <summary>One client connection: TDS packets in, MariaDB work, TDS tokens out.</summary>
class Session
{
	readonly TcpClient client;
	NetworkStream net;
	MySqlConnection db;

	public Session(TcpClient client) { this.client = client; }

	public void Run()
	{
		try
		{
			net = client.GetStream();
			byte[] message;
			byte type;
			while ((message = Receive(out type)) != null)
			{
				switch (type)
				{
					case 0x12: Send(PreLogin()); break;
					case 0x10: Login(message); break;
					case 0x01: Batch(message); break;
					case 0x06: Send(new Tokens().Done(0x20, 0).ToArray()); break;
					// Other message types, such as RPC requests, get error 50000 here, while SQL
					// Server accepts and runs RPC calls.
					default: Send(new Tokens().Error(50000, 16, "Unsupported TDS message " + type).Done(2, 0).ToArray()); break;
				}
			}
		}
		catch (IOException) { }
		catch (SocketException) { }
		finally
		{
			db?.Dispose();
			client.Dispose();
		}
	}

	byte[] Receive(out byte type)
	{
		type = 0;
		var body = new MemoryStream();
		var header = new byte[8];
		while (true)
		{
			if (!ReadFull(header)) return null;
			type = header[0];
			var part = new byte[((header[2] << 8) | header[3]) - 8];
			if (!ReadFull(part)) return null;
			body.Write(part);
			if ((header[1] & 1) != 0) return body.ToArray();
		}
	}

	bool ReadFull(byte[] buffer)
	{
		int done = 0;
		while (done < buffer.Length)
		{
			int n = net.Read(buffer, done, buffer.Length - done);
			if (n == 0) return false;
			done += n;
		}
		return true;
	}

	// A tabular result message, in packets of at most 4096 bytes (the size the client starts with).
	void Send(byte[] payload)
	{
		int offset = 0;
		byte id = 1;
		do
		{
			int n = Math.Min(4096 - 8, payload.Length - offset);
			var packet = new byte[n + 8];
			packet[0] = 0x04;
			packet[1] = (byte)(offset + n >= payload.Length ? 1 : 0);
			packet[2] = (byte)((n + 8) >> 8);
			packet[3] = (byte)(n + 8);
			packet[6] = id++;
			Buffer.BlockCopy(payload, offset, packet, 8, n);
			net.Write(packet);
			offset += n;
		} while (offset < payload.Length);
	}

	// VERSION, ENCRYPTION (not supported: no TLS at all), INSTOPT, THREADID, MARS (off).
	static byte[] PreLogin()
	{
		var options = new[] { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
		var ms = new MemoryStream();
		int offset = options.Length * 5 + 1;
		for (int i = 0; i < options.Length; i++)
		{
			ms.Write(new[] { (byte)i, (byte)(offset >> 8), (byte)offset, (byte)0, (byte)options[i].Length });
			offset += options[i].Length;
		}
		ms.WriteByte(0xFF);
		foreach (byte[] o in options) ms.Write(o);
		return ms.ToArray();
	}

	void Login(byte[] m)
	{
		string Text(int at) => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
		string user = Text(40);
		string database = Text(68);
		byte[] pwd = new byte[BitConverter.ToUInt16(m, 46) * 2];
		for (int i = 0; i < pwd.Length; i++)
		{
			int b = m[BitConverter.ToUInt16(m, 44) + i] ^ 0xA5;
			pwd[i] = (byte)((b >> 4) | (b << 4));
		}
		var w = new Tokens();
		try
		{
			var cs = new MySqlConnectionStringBuilder
			{
				Server = Program.MariaHost, Port = Program.MariaPort, UserID = user,
				Password = Encoding.Unicode.GetString(pwd), Database = database
			};
			db = new MySqlConnection(cs.ConnectionString);
			db.Open();
		}
		catch (MySqlException e)
		{
			db = null;
			Send(w.Error(18456, 14, "Login failed for user '" + user + "'. " + e.Message).Done(2, 0).ToArray());
			return;
		}
		// The packet size is always reported as 4096 here and the size the client asks for in
		// LOGIN7 is ignored, while SQL Server takes up the client's requested size.
		w.EnvChange(1, database, "").EnvChange(4, "4096", "4096").LoginAck().Done(0, 0);
		Send(w.ToArray());
	}

	void Batch(byte[] m)
	{
		int headers = BitConverter.ToInt32(m, 0);
		string sql = Encoding.Unicode.GetString(m, headers, m.Length - headers);
		var w = new Tokens();
		try
		{
			if (db == null) throw new InvalidOperationException("not logged in");
			Run(sql, w);
		}
		catch (Exception e) when (e is MySqlException || e is InvalidOperationException)
		{
			w.Error(e is MySqlException me ? me.Number : 50000, 16, e.Message).Done(2, 0);
		}
		Send(w.Last().ToArray());
	}

	void Run(string sql, Tokens w)
	{
		Match m = Regex.Match(sql.Trim(), @"^IF\s+(NOT\s+)?EXISTS\s*\((.*)\)\s*BEGIN\b(.*)\bEND$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		if (m.Success)
		{
			bool exists = Convert.ToInt64(new MySqlCommand("SELECT EXISTS(" + Dialect.Translate(m.Groups[2].Value) + ")", db).ExecuteScalar()) == 1;
			if (exists != m.Groups[1].Success) Run(m.Groups[3].Value, w);
			else w.Done(0x01, 0);
			return;
		}
		using var cmd = new MySqlCommand(Dialect.Translate(sql), db);
		using var reader = cmd.ExecuteReader();
		bool results = false;
		do
		{
			if (reader.FieldCount == 0) continue;
			results = true;
			var columns = reader.GetColumnSchema();
			w.ColMetadata(columns);
			long rows = 0;
			while (reader.Read())
			{
				w.Row(reader, columns);
				rows++;
			}
			w.Done(0x11, rows);
		} while (reader.NextResult());
		if (!results) w.Done(0x11, reader.RecordsAffected < 0 ? 0 : reader.RecordsAffected);
	}
}

/// <summary>The T-SQL that RuchTowarow sends, turned into MariaDB's dialect (outside string literals).</summary>
static class Dialect
{
	public static string Translate(string sql)
	{
		sql = Regex.Replace(sql, @"TABLE_SCHEMA\s*=\s*'dbo'", "TABLE_SCHEMA = DATABASE()", RegexOptions.IgnoreCase);
		var parts = Regex.Split(sql, @"('(?:[^']|'')*')");
		for (int i = 0; i < parts.Length; i++)
		{
			if (i % 2 == 1)
			{
				parts[i] = parts[i].Replace("\\", "\\\\");
				continue;
			}
			string s = Regex.Replace(parts[i], @"(\[dbo\]|\bdbo)\.", "", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"\[(\w+)\]", "$1");
			s = Regex.Replace(s, @"\[([^\]]+)\]", "`$1`");
			s = Regex.Replace(s, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"\bIDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "AUTO_INCREMENT", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"\b(NON)?CLUSTERED\b|\bWITH\s*\([^)]*\)|\bON\s+PRIMARY\b", "", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"([^,\s(])\s+CONSTRAINT\b", "$1, CONSTRAINT", RegexOptions.IgnoreCase);
			parts[i] = s;
		}
		return string.Concat(parts);
	}
}

/// <summary>TDS tokens of a server response.</summary>
class Tokens
{
	readonly MemoryStream ms = new MemoryStream();
	int lastDone = -1;

	public byte[] ToArray() => ms.ToArray();

	void B(int v) => ms.WriteByte((byte)v);
	void U16(int v) => ms.Write(BitConverter.GetBytes((ushort)v));
	void I32(int v) => ms.Write(BitConverter.GetBytes(v));
	void BVar(string s) { B(s.Length); ms.Write(Encoding.Unicode.GetBytes(s)); }

	Tokens Token(int type, Action<Tokens> body)
	{
		var t = new Tokens();
		body(t);
		byte[] b = t.ToArray();
		B(type);
		U16(b.Length);
		ms.Write(b);
		return this;
	}

	public Tokens Error(int number, int severity, string message) => Token(0xAA, t =>
	{
		t.I32(number); t.B(1); t.B(severity);
		t.U16(message.Length); t.ms.Write(Encoding.Unicode.GetBytes(message));
		t.BVar("SqlServerStandIn"); t.BVar(""); t.I32(1);
	});

	public Tokens EnvChange(int type, string now, string before) => Token(0xE3, t => { t.B(type); t.BVar(now); t.BVar(before); });

	public Tokens LoginAck() => Token(0xAD, t =>
	{
		t.B(1); t.ms.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
		t.BVar("Microsoft SQL Server"); t.ms.Write(new byte[] { 11, 0, 0, 0 });
	});

	public Tokens Done(int status, long rows)
	{
		B(0xFD);
		lastDone = (int)ms.Position;
		U16(status); U16(0); ms.Write(BitConverter.GetBytes(rows));
		return this;
	}

	// The last DONE of a response says that nothing more follows.
	public Tokens Last()
	{
		if (lastDone >= 0)
		{
			byte[] b = ms.GetBuffer();
			b[lastDone] &= 0xFE;
		}
		return this;
	}

	enum Kind { Int, BigInt, Bit, Decimal, Float, DateTime, NVarChar }

	static Kind KindOf(Type t)
	{
		if (t == typeof(int) || t == typeof(short) || t == typeof(sbyte) || t == typeof(byte) || t == typeof(ushort)) return Kind.Int;
		if (t == typeof(long) || t == typeof(uint) || t == typeof(ulong)) return Kind.BigInt;
		if (t == typeof(bool)) return Kind.Bit;
		if (t == typeof(decimal)) return Kind.Decimal;
		if (t == typeof(double) || t == typeof(float)) return Kind.Float;
		if (t == typeof(DateTime)) return Kind.DateTime;
		return Kind.NVarChar;
	}

	static int Scale(System.Data.Common.DbColumn c) => Math.Min(c.NumericScale ?? 4, 30);

	public void ColMetadata(IReadOnlyList<System.Data.Common.DbColumn> columns)
	{
		B(0x81);
		U16(columns.Count);
		foreach (var c in columns)
		{
			I32(0);
			U16(1);
			switch (KindOf(c.DataType))
			{
				case Kind.Int: B(0x26); B(4); break;
				case Kind.BigInt: B(0x26); B(8); break;
				case Kind.Bit: B(0x68); B(1); break;
				// Every decimal column is announced with precision 38 and a scale capped at 30, or
				// 4 when no scale is reported. SQL Server sends each column's own precision and
				// scale.
				case Kind.Decimal: B(0x6A); B(17); B(38); B(Scale(c)); break;
				case Kind.Float: B(0x6D); B(8); break;
				case Kind.DateTime: B(0x6F); B(8); break;
				// Every column of any other type, text or not, is announced as nvarchar of 8000
				// bytes, where SQL Server announces the column's real type.
				default: B(0xE7); U16(8000); ms.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
			}
			BVar(c.ColumnName);
		}
	}

	public void Row(MySqlDataReader r, IReadOnlyList<System.Data.Common.DbColumn> columns)
	{
		B(0xD1);
		for (int i = 0; i < columns.Count; i++)
		{
			Kind kind = KindOf(columns[i].DataType);
			object v = r.IsDBNull(i) ? null : r.GetValue(i);
			if (v == null)
			{
				if (kind == Kind.NVarChar) U16(0xFFFF); else B(0);
				continue;
			}
			switch (kind)
			{
				case Kind.Int: B(4); I32(Convert.ToInt32(v)); break;
				case Kind.BigInt: B(8); ms.Write(BitConverter.GetBytes(Convert.ToInt64(v))); break;
				case Kind.Bit: B(1); B((bool)v ? 1 : 0); break;
				case Kind.Float: B(8); ms.Write(BitConverter.GetBytes(Convert.ToDouble(v))); break;
				case Kind.DateTime:
					var d = (DateTime)v;
					B(8);
					I32((d.Date - new DateTime(1900, 1, 1)).Days);
					I32((int)Math.Round((d - d.Date).TotalMilliseconds * 0.3));
					break;
				case Kind.Decimal:
					int[] bits = decimal.GetBits((decimal)v);
					var value = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
					int scale = (bits[3] >> 16) & 0xFF, target = Scale(columns[i]);
					value = scale <= target ? value * BigInteger.Pow(10, target - scale) : value / BigInteger.Pow(10, scale - target);
					var mag = new byte[16];
					value.TryWriteBytes(mag, out _, isUnsigned: true);
					B(17); B(bits[3] < 0 ? 0 : 1); ms.Write(mag);
					break;
				default:
					string s = v.ToString();
					// Values are cut to 4000 characters to fit the announced nvarchar of 8000
					// bytes, so longer text reaches the client shortened.
					if (s.Length > 4000) s = s.Substring(0, 4000);
					U16(s.Length * 2); ms.Write(Encoding.Unicode.GetBytes(s));
					break;
			}
		}
	}
}
