// A stand-in for SQL Server, not SQL Server itself. It listens on 127.0.0.1 and speaks the small
// part of TDS 7.4 that Mono's System.Data.SqlClient uses: PRELOGIN without encryption, LOGIN7 (any
// login is accepted), SQL batches and RPC sp_executesql with nvarchar, int, bit, datetime, decimal
// and uniqueidentifier parameters. Every statement goes to one in-memory SQLite database, shared by
// all connections, that also answers INFORMATION_SCHEMA.TABLES and INFORMATION_SCHEMA.COLUMNS for
// the user's own tables.
// Usage: dotnet run -- [script.sql] [port]   (port 1433 unless one is given)
using System.Buffers.Binary;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

int port = 1433;
string? script = null;
foreach (string arg in args)
{
    if (int.TryParse(arg, out int number)) port = number; else script = arg;
}

var database = new Database();
if (script != null) database.Execute(File.ReadAllText(script), []);

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() => new TdsSession(client, database).Run()) { IsBackground = true }.Start();
}

/// <summary>One SQLite database for all connections, with SQL Server's INFORMATION_SCHEMA views.</summary>
class Database
{
    readonly SqliteConnection connection = new("Data Source=:memory:");

    public Database()
    {
        connection.Open();
        connection.CreateFunction("data_type", (string type) => DataType(type));
        Run("ATTACH DATABASE ':memory:' AS INFORMATION_SCHEMA;"
            + "CREATE TABLE INFORMATION_SCHEMA.TABLES (TABLE_NAME TEXT, TABLE_TYPE TEXT);"
            + "CREATE TABLE INFORMATION_SCHEMA.COLUMNS (TABLE_NAME TEXT, COLUMN_NAME TEXT, ORDINAL_POSITION INTEGER, DATA_TYPE TEXT, IS_NULLABLE TEXT);");
    }

    /// <summary>SQL Server reports the bare type name: nvarchar(50) gives nvarchar, INTEGER int.</summary>
    public static string DataType(string type)
    {
        string name = type.Split(' ', '(')[0].ToLowerInvariant();
        return name == "integer" ? "int" : name;
    }

    void Run(string sql)
    {
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.ExecuteNonQuery();
    }

    /// <summary>Runs the SQL with its parameters bound by name; returns its result sets and the rows it changed.</summary>
    public (List<ResultSet> Results, int RowsAffected) Execute(string sql, List<(string Name, object? Value)> parameters)
    {
        lock (connection)
        {
            // The schema views are made anew from the user's tables before every statement.
            Run("DELETE FROM INFORMATION_SCHEMA.TABLES; DELETE FROM INFORMATION_SCHEMA.COLUMNS;"
                + "INSERT INTO INFORMATION_SCHEMA.TABLES SELECT name, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END"
                + " FROM main.sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\';"
                + "INSERT INTO INFORMATION_SCHEMA.COLUMNS SELECT t.TABLE_NAME, c.name, c.cid + 1, data_type(c.type),"
                + " CASE WHEN c.\"notnull\" OR c.pk THEN 'NO' ELSE 'YES' END"
                + " FROM INFORMATION_SCHEMA.TABLES t, pragma_table_info(t.TABLE_NAME, 'main') c;");
            using var command = connection.CreateCommand();
            // An int IDENTITY key numbers itself as SQLite's INTEGER PRIMARY KEY does, and @@identity,
            // the last identity value inserted, is SQLite's last_insert_rowid().
            sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY", RegexOptions.IgnoreCase);
            command.CommandText = sql.Replace("@@identity", "last_insert_rowid()", StringComparison.OrdinalIgnoreCase);
            foreach (var (name, value) in parameters)
            {
                command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            }
            var results = new List<ResultSet>();
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0) continue;
                var set = new ResultSet(Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList(),
                    Enumerable.Range(0, reader.FieldCount).Select(i => DataType(reader.GetDataTypeName(i))).ToList());
                while (reader.Read())
                {
                    var row = new object?[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    set.Rows.Add(row);
                }
                results.Add(set);
            } while (reader.NextResult());
            return (results, reader.RecordsAffected);
        }
    }
}

/// <summary>The columns' names and declared types, and the rows.</summary>
record ResultSet(List<string> Columns, List<string> Types)
{
    public List<object?[]> Rows { get; } = [];
}

/// <summary>One client connection: reads TDS messages and answers them.</summary>
class TdsSession(TcpClient client, Database database)
{
    const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
    readonly NetworkStream stream = client.GetStream();

    public void Run()
    {
        using (client)
        {
            try
            {
                while (true)
                {
                    var (type, body) = ReadMessage();
                    var reply = new Reply();
                    switch (type)
                    {
                        case PreLogin: reply.PreLogin(); break;
                        case Login7: reply.LoginAck(); break;
                        case SqlBatch:
                            int start = SkipHeaders(body);
                            Answer(reply, Encoding.Unicode.GetString(body, start, body.Length - start), [], false);
                            break;
                        case Rpc: AnswerRpc(reply, body); break;
                        case Attention: reply.Done(0xFD, DoneAttention, 0); break;
                        default: continue;
                    }
                    Send(reply.ToArray());
                }
            }
            catch (EndOfStreamException) { }
            catch (IOException) { }
        }
    }

    (byte Type, byte[] Body) ReadMessage()
    {
        var body = new MemoryStream();
        var header = new byte[8];
        do
        {
            stream.ReadExactly(header);
            var data = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) - 8];
            stream.ReadExactly(data);
            body.Write(data);
        } while ((header[1] & 0x01) == 0);
        return (header[0], body.ToArray());
    }

    /// <summary>Sends a reply as packets of at most 4096 bytes, the last one marked as such.</summary>
    void Send(byte[] payload)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int length = Math.Min(4088, payload.Length - offset);
            var packet = new byte[length + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + length == payload.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            packet[6] = packetId++;
            Array.Copy(payload, offset, packet, 8, length);
            stream.Write(packet);
            offset += length;
        } while (offset < payload.Length);
    }

    /// <summary>Batches and RPCs start with ALL_HEADERS, whose 4-byte length includes itself.</summary>
    static int SkipHeaders(byte[] body) => (int)BinaryPrimitives.ReadUInt32LittleEndian(body);

    /// <summary>sp_executesql: the statement, its declarations, then one value a parameter.</summary>
    void AnswerRpc(Reply reply, byte[] body)
    {
        var reader = new BinaryReader(new MemoryStream(body));
        reader.BaseStream.Position = SkipHeaders(body);
        ushort nameLength = reader.ReadUInt16();
        if (nameLength == 0xFFFF) reader.ReadUInt16(); else reader.ReadBytes(nameLength * 2);
        reader.ReadUInt16();
        var values = new List<(string Name, object? Value)>();
        while (reader.BaseStream.Position < body.Length)
        {
            string name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
            // A parameter whose value is null in the client comes with status 0x02, "default value";
            // a parameter of sp_executesql has no default, so SQL Server refuses the statement.
            if ((reader.ReadByte() & 0x02) != 0)
            {
                reply.Error($"The parameterized query '({values[1].Value}){values[0].Value}' expects the parameter '{name}', which was not supplied.");
                return;
            }
            byte type = reader.ReadByte();
            if (type == 0xE7)
            {
                ushort maxLength = reader.ReadUInt16();
                reader.ReadBytes(5);
                values.Add((name, maxLength == 0xFFFF ? ReadPlp(reader) : ReadNVarChar(reader)));
            }
            else if (type is 0x26 or 0x68 or 0x6F or 0x24 or 0x6A or 0x6C)
            {
                // TYPE_INFO: the maximum length, and for decimal and numeric the precision and scale.
                byte scale = reader.ReadBytes(type is 0x6A or 0x6C ? 3 : 1)[^1];
                values.Add((name, ReadFixed(type, reader.ReadBytes(reader.ReadByte()), scale)));
            }
            else
            {
                reply.Error($"The stand-in does not take parameters of type 0x{type:X2}.");
                return;
            }
        }
        Answer(reply, (string?)values[0].Value ?? "", values.Skip(2).ToList(), true);
    }

    /// <summary>An INTN, BITN, DATETIMEN, GUID or DECIMALN/NUMERICN value; one of no bytes is NULL.</summary>
    static object? ReadFixed(byte type, byte[] data, byte scale)
    {
        if (data.Length == 0) return null;
        switch (type)
        {
            case 0x26:
                return data.Length switch { 1 => data[0], 2 => BitConverter.ToInt16(data), 4 => BitConverter.ToInt32(data), _ => BitConverter.ToInt64(data) };
            case 0x68:
                return (long)data[0];
            case 0x24:
                return new Guid(data).ToString();
            case 0x6F:
                // Days since 1900-01-01, then three-hundredths of a second since midnight.
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(data)).AddMilliseconds(BitConverter.ToUInt32(data, 4) * 10 / 3.0)
                    .ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            default:
                // A sign byte (1 positive, 0 negative), then the unscaled value, little-endian.
                var bits = new int[4];
                Buffer.BlockCopy(data, 1, bits, 0, Math.Min(12, data.Length - 1));
                return new decimal(bits[0], bits[1], bits[2], data[0] == 0, scale);
        }
    }

    static string? ReadNVarChar(BinaryReader reader)
    {
        ushort length = reader.ReadUInt16();
        return length == 0xFFFF ? null : Encoding.Unicode.GetString(reader.ReadBytes(length));
    }

    static string? ReadPlp(BinaryReader reader)
    {
        if (reader.ReadUInt64() == ulong.MaxValue) return null;
        var text = new MemoryStream();
        for (uint chunk = reader.ReadUInt32(); chunk != 0; chunk = reader.ReadUInt32())
        {
            text.Write(reader.ReadBytes((int)chunk));
        }
        return Encoding.Unicode.GetString(text.ToArray());
    }

    void Answer(Reply reply, string sql, List<(string Name, object? Value)> parameters, bool rpc)
    {
        List<ResultSet> results;
        int rowsAffected;
        try
        {
            (results, rowsAffected) = database.Execute(sql, parameters);
        }
        catch (Exception e) when (e is SqliteException or InvalidOperationException)
        {
            reply.Error(e.Message);
            return;
        }
        foreach (var set in results)
        {
            reply.Results(set);
            reply.Done(rpc ? (byte)0xFF : (byte)0xFD, DoneMore | DoneCount, set.Rows.Count);
        }
        // The rows that the statements changed, if any, under a current command other than SELECT
        // (0xC1), which the client adds up as the rows affected.
        ushort counted = rowsAffected >= 0 ? DoneCount : (ushort)0;
        if (!rpc)
        {
            reply.Done(0xFD, counted, Math.Max(rowsAffected, 0), 0);
            return;
        }
        reply.Done(0xFF, (ushort)(DoneMore | counted), Math.Max(rowsAffected, 0), 0);
        reply.ReturnStatus();
        reply.Done(0xFE, 0, 0);
    }

    /// <summary>The tokens of one reply message, little-endian as TDS has them.</summary>
    class Reply
    {
        readonly MemoryStream buffer = new();
        readonly BinaryWriter writer;

        public Reply() => writer = new BinaryWriter(buffer, Encoding.Unicode);

        public byte[] ToArray() => buffer.ToArray();

        void BVarChar(string text)
        {
            writer.Write((byte)text.Length);
            writer.Write(Encoding.Unicode.GetBytes(text));
        }

        /// <summary>VERSION, ENCRYPTION not supported, INSTOPT, THREADID and MARS off.</summary>
        public void PreLogin()
        {
            (byte Token, byte[] Data)[] options =
            [
                (0x00, [0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00]), (0x01, [0x02]), (0x02, [0x00]), (0x03, []), (0x04, [0x00]),
            ];
            int offset = options.Length * 5 + 1;
            foreach (var (token, data) in options)
            {
                writer.Write(token);
                writer.Write(BinaryPrimitives.ReverseEndianness((ushort)offset));
                writer.Write(BinaryPrimitives.ReverseEndianness((ushort)data.Length));
                offset += data.Length;
            }
            writer.Write((byte)0xFF);
            foreach (var (_, data) in options) writer.Write(data);
        }

        public void LoginAck()
        {
            EnvChange(1, () => { BVarChar("master"); BVarChar("master"); });
            EnvChange(7, () => { writer.Write((byte)Collation.Length); writer.Write(Collation); writer.Write((byte)0); });
            EnvChange(4, () => { BVarChar("4096"); BVarChar("4096"); });
            Token(0xAD, () =>
            {
                writer.Write((byte)0x01);
                writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                BVarChar("SQL Server stand-in");
                writer.Write(new byte[] { 15, 0, 0, 0 });
            });
            Done(0xFD, 0, 0);
        }

        void EnvChange(byte type, Action values) => Token(0xE3, () => { writer.Write(type); values(); });

        /// <summary>A token with a 2-byte length before its data.</summary>
        void Token(byte token, Action data)
        {
            writer.Write(token);
            long lengthAt = buffer.Position;
            writer.Write((ushort)0);
            data();
            long end = buffer.Position;
            buffer.Position = lengthAt;
            writer.Write((ushort)(end - lengthAt - 2));
            buffer.Position = end;
        }

        public void Done(byte token, ushort status, long rowCount, ushort command = 0xC1)
        {
            writer.Write(token);
            writer.Write(status);
            writer.Write(command);
            writer.Write(rowCount);
        }

        public void ReturnStatus()
        {
            writer.Write((byte)0x79);
            writer.Write(0);
        }

        public void Error(string message)
        {
            Token(0xAA, () =>
            {
                writer.Write(50000);
                writer.Write((byte)1);
                writer.Write((byte)16);
                writer.Write((ushort)message.Length);
                writer.Write(Encoding.Unicode.GetBytes(message));
                BVarChar("stand-in");
                BVarChar("");
                writer.Write(1);
            });
            Done(0xFD, DoneError, 0);
        }

        /// <summary>
        /// COLMETADATA and ROWs. A table's int, bit, datetime, money and uniqueidentifier columns go as
        /// those types; any other column of whole numbers goes as INTN 8, the rest as NVARCHAR.
        /// </summary>
        public void Results(ResultSet set)
        {
            string[] types = set.Types.Select((type, i) =>
            {
                if (type is "bit" or "datetime" or "money" or "uniqueidentifier") return type;
                if (!set.Rows.All(row => row[i] is null or long)) return "nvarchar";
                // SQLite also names a whole-number expression, such as last_insert_rowid(), INTEGER.
                return type == "int" && set.Rows.All(row => row[i] is null or (long and >= int.MinValue and <= int.MaxValue)) ? "int" : "bigint";
            }).ToArray();
            writer.Write((byte)0x81);
            writer.Write((ushort)set.Columns.Count);
            for (int i = 0; i < set.Columns.Count; i++)
            {
                writer.Write(0);
                writer.Write((ushort)0x0001);
                if (types[i] == "nvarchar")
                {
                    writer.Write((byte)0xE7);
                    writer.Write((ushort)8000);
                    writer.Write(Collation);
                }
                else
                {
                    // The nullable forms INTN, BITN, DATETIMEN, MONEYN and GUID, with their length.
                    writer.Write(types[i] switch
                    {
                        "int" => new byte[] { 0x26, 4 }, "bigint" => [0x26, 8], "bit" => [0x68, 1],
                        "datetime" => [0x6F, 8], "money" => [0x6E, 8], _ => [0x24, 16],
                    });
                }
                BVarChar(set.Columns[i]);
            }
            foreach (var row in set.Rows)
            {
                writer.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    if (row[i] == null)
                    {
                        if (types[i] == "nvarchar") writer.Write((ushort)0xFFFF); else writer.Write((byte)0);
                        continue;
                    }
                    string text = Convert.ToString(row[i], CultureInfo.InvariantCulture)!;
                    byte[] data = types[i] switch
                    {
                        "int" => BitConverter.GetBytes(Convert.ToInt32(row[i])),
                        "bigint" => BitConverter.GetBytes((long)row[i]!),
                        "bit" => [Convert.ToByte(row[i])],
                        "datetime" => DateTimeBytes(DateTime.Parse(text, CultureInfo.InvariantCulture)),
                        // Money is a whole number of ten-thousandths, its high 4 bytes first.
                        "money" => MoneyBytes((long)(Convert.ToDecimal(row[i], CultureInfo.InvariantCulture) * 10000)),
                        "uniqueidentifier" => Guid.Parse(text).ToByteArray(),
                        _ => Encoding.Unicode.GetBytes(text),
                    };
                    if (types[i] == "nvarchar") writer.Write((ushort)data.Length); else writer.Write((byte)data.Length);
                    writer.Write(data);
                }
            }
        }

        /// <summary>Days since 1900-01-01, then three-hundredths of a second since midnight.</summary>
        static byte[] DateTimeBytes(DateTime value) =>
            [.. BitConverter.GetBytes((value.Date - new DateTime(1900, 1, 1)).Days),
             .. BitConverter.GetBytes((uint)Math.Round(value.TimeOfDay.TotalMilliseconds * 3 / 10))];

        static byte[] MoneyBytes(long value) => [.. BitConverter.GetBytes((int)(value >> 32)), .. BitConverter.GetBytes((uint)value)];
    }
}
