/*
 * Stand-in for SQL Server: the ADO.NET connection, command, parameter and transaction types that
 * Dapper drives, each command handed to StandInDatabase and answered as DataTable result sets.
 */
using System.Collections;
using System.Data;
using System.Data.Common;
using Admin.Repository.Connection;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>Hands out connections to one stand-in database, as SqlConnectionFactory does to SQL Server.</summary>
public sealed class StandInConnectionFactory : IDbConnectionFactory
{
    private readonly StandInDatabase _database;

    public StandInConnectionFactory(StandInDatabase database) => _database = database;

    public DbConnection Create() => new StandInConnection(_database);
}

public sealed class StandInConnection : DbConnection
{
    private readonly StandInDatabase _database;
    private SqliteConnection? _inner;

    public StandInConnection(StandInDatabase database) => _database = database;

    internal StandInDatabase Database_ => _database;
    internal SqliteConnection Inner => _inner ?? throw new InvalidOperationException("The connection is not open.");
    internal SqliteTransaction? Transaction { get; set; }

    /// <summary>
    /// Setting ConnectionString is ignored here, where SqlConnection stores the new string.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.AllowNull]
    public override string ConnectionString { get => _database.ConnectionString; set { } }
    public override string Database => "main";
    public override string DataSource => "SqlServerStandIn";
    public override string ServerVersion => "SQLite stand-in";
    public override ConnectionState State => _inner?.State ?? ConnectionState.Closed;

    public override void ChangeDatabase(string databaseName) { }

    /// <summary>
    /// Opening a connection that is already open does nothing here, where SqlConnection throws
    /// InvalidOperationException.
    /// </summary>
    public override void Open()
    {
        _inner ??= new SqliteConnection(_database.ConnectionString);
        if (_inner.State != ConnectionState.Open) _inner.Open();
    }

    public override void Close()
    {
        Transaction = null;
        _inner?.Close();
    }

    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
    {
        // The isolation level is ignored and SQLite's default is used, where SqlConnection applies
        // the level asked for.
        Transaction = Inner.BeginTransaction();
        return new StandInTransaction(this, Transaction);
    }

    protected override DbCommand CreateDbCommand() => new StandInCommand { Connection = this };

    protected override void Dispose(bool disposing)
    {
        if (disposing) _inner?.Dispose();
        base.Dispose(disposing);
    }
}

public sealed class StandInTransaction : DbTransaction
{
    private readonly StandInConnection _connection;
    private readonly SqliteTransaction _inner;

    internal StandInTransaction(StandInConnection connection, SqliteTransaction inner)
    {
        _connection = connection;
        _inner = inner;
    }

    public override IsolationLevel IsolationLevel => _inner.IsolationLevel;
    protected override DbConnection DbConnection => _connection;

    public override void Commit()
    {
        _inner.Commit();
        _connection.Transaction = null;
    }

    public override void Rollback()
    {
        _inner.Rollback();
        _connection.Transaction = null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _inner.Dispose();
            _connection.Transaction = null;
        }
        base.Dispose(disposing);
    }
}

public sealed class StandInCommand : DbCommand
{
    private readonly StandInParameterCollection _parameters = new();

    [System.Diagnostics.CodeAnalysis.AllowNull]
    public override string CommandText { get; set; } = "";
    /// <summary>
    /// The timeout is stored but never applied, where SqlCommand gives up after it.
    /// </summary>
    public override int CommandTimeout { get; set; } = 30;
    public override CommandType CommandType { get; set; } = CommandType.Text;
    public override bool DesignTimeVisible { get; set; }
    public override UpdateRowSource UpdatedRowSource { get; set; }
    protected override DbConnection? DbConnection { get; set; }
    protected override DbParameterCollection DbParameterCollection => _parameters;
    protected override DbTransaction? DbTransaction { get; set; }

    internal IEnumerable<StandInParameter> StandInParameters => _parameters.Items;

    public override void Cancel() { }
    public override void Prepare() { }
    protected override DbParameter CreateDbParameter() => new StandInParameter();

    private StandInDatabase.Result Run()
    {
        var connection = (StandInConnection)(DbConnection ?? throw new InvalidOperationException("The command has no connection."));
        // A closed connection is opened for this one command and closed after it, where SqlCommand
        // throws on a closed connection.
        var opened = connection.State != ConnectionState.Open;
        if (opened) connection.Open();
        try
        {
            // The connection's current transaction is used and the command's own Transaction is
            // ignored, where SqlCommand requires the two to match.
            return connection.Database_.Execute(this, connection.Inner, connection.Transaction);
        }
        finally
        {
            if (opened) connection.Close();
        }
    }

    public override int ExecuteNonQuery() => Run().Affected;

    public override object? ExecuteScalar()
    {
        var table = Run().Tables.FirstOrDefault(t => t.Columns.Count > 0);
        return table == null || table.Rows.Count == 0 ? null : table.Rows[0][0];
    }

    /// <summary>
    /// The CommandBehavior is ignored, so CloseConnection does not close the connection when the
    /// reader closes.
    /// </summary>
    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
        var tables = Run().Tables;
        return new DataTableReader(tables.Count == 0 ? new[] { new DataTable() } : tables.ToArray());
    }
}

public sealed class StandInParameter : DbParameter
{
    public StandInParameter() { }

    public StandInParameter(string name, object? value)
    {
        ParameterName = name;
        Value = value;
    }

    /// <summary>
    /// DbType stays Object until it is set, and is not inferred from Value as SqlParameter infers
    /// it.
    /// </summary>
    public override DbType DbType { get; set; } = DbType.Object;
    public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
    public override bool IsNullable { get; set; } = true;
    [System.Diagnostics.CodeAnalysis.AllowNull]
    public override string ParameterName { get; set; } = "";
    public override int Size { get; set; }
    [System.Diagnostics.CodeAnalysis.AllowNull]
    public override string SourceColumn { get; set; } = "";
    public override bool SourceColumnNullMapping { get; set; }
    public override object? Value { get; set; }
    public override void ResetDbType() => DbType = DbType.Object;
}

public sealed class StandInParameterCollection : DbParameterCollection
{
    internal List<StandInParameter> Items { get; } = new();

    public override int Count => Items.Count;
    public override object SyncRoot => Items;

    private static string Bare(string name) => name.Trim().TrimStart('@', ':', '$');

    public override int Add(object value)
    {
        Items.Add((StandInParameter)value);
        return Items.Count - 1;
    }

    public override void AddRange(Array values)
    {
        foreach (var v in values) Add(v);
    }

    public override void Clear() => Items.Clear();
    public override bool Contains(object value) => Items.Contains((StandInParameter)value);
    public override bool Contains(string value) => IndexOf(value) >= 0;
    public override void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
    public override IEnumerator GetEnumerator() => Items.GetEnumerator();
    protected override DbParameter GetParameter(int index) => Items[index];
    protected override DbParameter GetParameter(string parameterName) => Items[IndexOf(parameterName)];
    public override int IndexOf(object value) => Items.IndexOf((StandInParameter)value);
    public override int IndexOf(string parameterName) =>
        Items.FindIndex(p => string.Equals(Bare(p.ParameterName), Bare(parameterName), StringComparison.OrdinalIgnoreCase));
    public override void Insert(int index, object value) => Items.Insert(index, (StandInParameter)value);
    public override void Remove(object value) => Items.Remove((StandInParameter)value);
    public override void RemoveAt(int index) => Items.RemoveAt(index);
    public override void RemoveAt(string parameterName) => Items.RemoveAt(IndexOf(parameterName));
    protected override void SetParameter(int index, DbParameter value) => Items[index] = (StandInParameter)value;
    protected override void SetParameter(string parameterName, DbParameter value) => Items[IndexOf(parameterName)] = (StandInParameter)value;
}
