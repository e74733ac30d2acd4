// Stand-in for System.Data.OleDb (Jet/ACE OLE DB provider), which does not run under Mono on Linux.
// Only the members that ELDAVEL.Yuubin calls; the work is handed on to Mono.Data.Sqlite, so the database
// named by "Data Source=" is an SQLite file. Compiled into ELDAVEL.Yuubin only (CS0436 suppressed there).
using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb {
public class OleDbConnection : IDisposable {
    internal readonly SqliteConnection Inner;

    public OleDbConnection(string sCnn)
    {
        DbConnectionStringBuilder b = new DbConnectionStringBuilder();
        b.ConnectionString = sCnn;
        object file;
        if (!b.TryGetValue("Data Source", out file))
            throw new ArgumentException("Data Source is missing", "sCnn");
        // Like the OLE DB provider, a missing database file is an error, not a new empty database.
        SqliteConnectionStringBuilder s = new SqliteConnectionStringBuilder();
        s.DataSource = file.ToString();
        s.FailIfMissing = true;
        Inner = new SqliteConnection(s.ConnectionString);
    }

    public void Open() { Inner.Open(); }

    public void Dispose() { Inner.Dispose(); }
}

public class OleDbCommand : IDisposable {
    readonly SqliteCommand _cmd;
    public readonly OleDbParameterCollection Parameters;

    public OleDbCommand(string sql, OleDbConnection cnn)
    {
        _cmd = new SqliteCommand(sql, cnn.Inner);
        Parameters = new OleDbParameterCollection(_cmd);
    }

    public OleDbDataReader ExecuteReader() { return new OleDbDataReader(_cmd.ExecuteReader()); }

    public void Dispose() { _cmd.Dispose(); }
}

public class OleDbParameterCollection {
    readonly SqliteCommand _cmd;

    internal OleDbParameterCollection(SqliteCommand cmd) { _cmd = cmd; }

    // OLE DB binds the ? placeholders by position; the name only labels the value.
    public SqliteParameter AddWithValue(string name, object value)
    {
        SqliteParameter p = new SqliteParameter();
        p.Value = value;
        _cmd.Parameters.Add(p);
        return p;
    }
}

public class OleDbDataReader {
    readonly SqliteDataReader _rdr;

    internal OleDbDataReader(SqliteDataReader rdr) { _rdr = rdr; }

    public bool Read() { return _rdr.Read(); }

    public object this[int i] { get { return _rdr[i]; } }
}
}
