/*
 * Stand-in for SQL Server, which can't run here: one in-memory SQLite database that the program's
 * repositories reach through StandInConnectionFactory. Inline T-SQL runs after a light rewrite
 * (schema prefix, TOP n, SCOPE_IDENTITY(), CAST AS bit). A stored procedure whose SQL is written
 * under procedures/ runs that SQL with the call's parameters; any other gets one generic answer
 * from its name's verb: upsert into the table that the rest of the name names, select its rows
 * filtered on the parameters that are set and name a column, delete by the id parameter, or flip
 * its active flag. It holds only what seed.sql, an extra seed file or the API wrote into it.
 */
using System.Data;
using System.Globalization;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public sealed class StandInDatabase : IDisposable
{
    private static readonly bool Trace = Environment.GetEnvironmentVariable("STANDIN_TRACE") == "1";
    /// <summary>
    /// SQLite drops a shared-cache memory database when its last connection closes, so nothing
    /// outlives this connection, unlike a SQL Server database.
    /// </summary>
    private readonly SqliteConnection _keeper;
    private readonly Dictionary<string, string> _procedures = new(StringComparer.OrdinalIgnoreCase);

    public string ConnectionString { get; }

    /// <summary>
    /// Loads the procedures' schema parts, then seed.sql, then each extra seed file (the given ones and
    /// those that the STANDIN_SEED environment variable lists, separated by the path separator).
    /// </summary>
    public StandInDatabase(params string[] extraSeedFiles)
    {
        ConnectionString = $"Data Source=standin-{Guid.NewGuid():N};Mode=Memory;Cache=Shared";
        _keeper = new SqliteConnection(ConnectionString);
        _keeper.Open();
        var dir = Path.GetDirectoryName(typeof(StandInDatabase).Assembly.Location)!;
        foreach (var file in Directory.GetFiles(Path.Combine(dir, "procedures"), "*.sql").OrderBy(f => f))
        {
            LoadProcedures(File.ReadAllText(file));
        }
        var env = Environment.GetEnvironmentVariable("STANDIN_SEED");
        var extra = (env ?? "").Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries);
        foreach (var file in new[] { Path.Combine(dir, "seed.sql") }.Concat(extraSeedFiles).Concat(extra))
        {
            RunScript(File.ReadAllText(file));
        }
    }

    public void RunScript(string sql)
    {
        using var cmd = _keeper.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// A file holds schema SQL, then blocks that each start with a line "-- procedure: Name" (or
    /// "-- procedure: Name1, Name2" for procedures that share their SQL, which @ProcedureName tells apart).
    /// </summary>
    private void LoadProcedures(string text)
    {
        var parts = Regex.Split(text, @"^--\s*procedure:\s*", RegexOptions.Multiline);
        if (parts[0].Trim().Length > 0) RunScript(parts[0]);
        foreach (var part in parts.Skip(1))
        {
            var newline = part.IndexOf('\n');
            var names = (newline < 0 ? part : part[..newline]).Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
            foreach (var name in names) _procedures[name] = newline < 0 ? "" : part[(newline + 1)..];
        }
    }

    public void Dispose() => _keeper.Dispose();

    internal sealed class Result
    {
        public List<DataTable> Tables { get; } = new();
        public int Affected { get; set; }
        public long? NewId { get; set; }
    }

    internal Result Execute(StandInCommand command, SqliteConnection connection, SqliteTransaction? transaction)
    {
        var text = command.CommandText.Trim();
        var call = Regex.Match(text, @"^(?:EXEC(?:UTE)?\s+)?(?:\[?dbo\]?\.)?\[?(\w+)\]?\s*;?$", RegexOptions.IgnoreCase);
        var isProcedure = command.CommandType == CommandType.StoredProcedure
            || (call.Success && !Regex.IsMatch(call.Groups[1].Value, @"^(SELECT|BEGIN|COMMIT|ROLLBACK)$", RegexOptions.IgnoreCase));
        var parameters = command.StandInParameters.ToList();
        Result result;
        if (!isProcedure)
        {
            result = RunSql(connection, transaction, RewriteTSql(text), parameters);
        }
        else
        {
            var name = call.Success ? call.Groups[1].Value : Regex.Replace(text, @"^(\[?dbo\]?\.)", "").Trim('[', ']');
            // Procedures that share their SQL can tell themselves apart by @ProcedureName.
            result = _procedures.TryGetValue(name, out var sql)
                ? RunSql(connection, transaction, sql, parameters.Append(new StandInParameter("ProcedureName", name)).ToList())
                : Generic(name, connection, transaction, parameters);
            if (Trace) Console.Error.WriteLine($"[standin] {name}{(_procedures.ContainsKey(name) ? " (procedures/)" : "")} " +
                string.Join(", ", parameters.Select(p => $"{p.ParameterName}={Format(p.Value)}")) + $" -> {result.Tables.Sum(t => t.Rows.Count)} rows, {result.Affected} affected");
        }
        SetOutputs(parameters, result, connection, transaction);
        return result;
    }

    private static string Format(object? v) => v is null or DBNull ? "null" : v is DataTable t ? $"table[{t.Rows.Count}]" : Convert.ToString(v, CultureInfo.InvariantCulture)!;

    /// <summary>The light T-SQL rewrite for inline statements.</summary>
    internal static string RewriteTSql(string sql)
    {
        sql = Regex.Replace(sql, @"\[dbo\]\.|\bdbo\.", "", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"SCOPE_IDENTITY\(\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
        // GETDATE() becomes a local timestamp held as text, where SQL Server gives a datetime
        // value, so Typed makes its column a string.
        sql = Regex.Replace(sql, @"\bGETDATE\(\)", "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bAS\s+bit\)", "AS INTEGER)", RegexOptions.IgnoreCase);
        // SELECT TOP n ... -> SELECT ... LIMIT n, at the end of that statement.
        return string.Join(";", sql.Split(';').Select(statement =>
        {
            var top = Regex.Match(statement, @"\bSELECT\s+TOP\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase);
            return top.Success
                ? statement.Remove(top.Index, top.Length).Insert(top.Index, "SELECT ").TrimEnd() + " LIMIT " + top.Groups[1].Value
                : statement;
        }));
    }

    private static Result RunSql(SqliteConnection connection, SqliteTransaction? transaction, string sql, IReadOnlyList<StandInParameter> parameters)
    {
        // IF [NOT] EXISTS (query) BEGIN a END [ELSE BEGIN b END]: the query decides which part runs. As on
        // SQL Server, a part that changes no table reports -1 rows.
        var branch = Regex.Match(Regex.Replace(sql, @"^(\s*--[^\n]*\n)*", "").Trim(), @"^IF\s+(NOT\s+)?EXISTS\s*\((?<q>.*?)\)\s*BEGIN\s+(?<a>.*?)\s+END\s*(?:ELSE\s+BEGIN\s+(?<b>.*?)\s+END\s*)?;?$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (branch.Success)
        {
            var exists = Convert.ToInt64(RunSql(connection, transaction, $"SELECT EXISTS ({branch.Groups["q"].Value})", parameters)
                .Tables[0].Rows[0][0], CultureInfo.InvariantCulture) != 0;
            return RunSql(connection, transaction, exists != branch.Groups[1].Success ? branch.Groups["a"].Value
                : branch.Groups["b"].Success ? branch.Groups["b"].Value : "SELECT 1 WHERE 0", parameters);
        }
        using var cmd = connection.CreateCommand();
        cmd.Transaction = transaction;
        cmd.CommandText = sql;
        // Each parameter that the SQL names takes the call's value, names compared as SQL Server compares
        // them (case and trailing blanks aside); one the call doesn't give is NULL, as a defaulted argument.
        var bound = new HashSet<string>(StringComparer.Ordinal);
        // Any @name that the call doesn't give is bound as NULL here, where SQL Server rejects a
        // batch that uses an undeclared variable.
        foreach (Match m in Regex.Matches(sql, @"(?<![@\w])@(\w+)"))
        {
            var name = m.Groups[1].Value;
            if (!bound.Add(name)) continue;
            var given = parameters.FirstOrDefault(p => string.Equals(Bare(p.ParameterName), name, StringComparison.OrdinalIgnoreCase));
            cmd.Parameters.AddWithValue("@" + name, ToSqlite(given?.Value));
        }
        var result = new Result();
        using var reader = cmd.ExecuteReader();
        do
        {
            if (reader.FieldCount == 0) continue;
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }
            result.Tables.Add(Typed(Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList(), rows));
        } while (reader.NextResult());
        result.Affected = reader.RecordsAffected;
        return result;
    }

    /// <summary>
    /// A result set whose columns are typed by the values they hold (integer, real, else text), so that
    /// Dapper converts them to the members it fills as it does SQL Server's typed columns.
    /// </summary>
    private static DataTable Typed(List<string> names, List<object[]> rows)
    {
        var table = new DataTable();
        for (var i = 0; i < names.Count; i++)
        {
            // The column type comes from the values and not from a schema as on SQL Server. For
            // example, 1 and 2.5 give double, 1 and "a" give string, and no rows or only NULLs
            // give string.
            var kinds = rows.Select(r => r[i]).Where(v => v is not DBNull).Select(v => v.GetType()).Distinct().ToList();
            var type = kinds.Count == 1 ? kinds[0] : kinds.All(k => k == typeof(long) || k == typeof(double)) && kinds.Count > 0 ? typeof(double) : typeof(string);
            // An empty or repeated name gets its index appended, so a second Id at index 3 becomes
            // Id3, where SQL Server returns the names as they are.
            var name = names[i].Length == 0 || table.Columns.Contains(names[i]) ? $"{names[i]}{i}" : names[i];
            table.Columns.Add(name, type);
        }
        foreach (var r in rows)
        {
            table.Rows.Add(r.Select((v, i) => v is DBNull ? v : Convert.ChangeType(v, table.Columns[i].DataType, CultureInfo.InvariantCulture)).ToArray());
        }
        return table;
    }

    private static string Bare(string name) => name.Trim().TrimStart('@', ':', '$');

    /// <summary>
    /// Decimal becomes double and can lose digits that a SQL Server decimal keeps. A DateTime
    /// becomes text, and a DataTable, which would be a table-valued parameter on SQL Server,
    /// becomes a JSON array of rows.
    /// </summary>
    private static object ToSqlite(object? value) => value switch
    {
        null => DBNull.Value,
        DataTable t => JsonSerializer.Serialize(t.Rows.Cast<DataRow>().Select(r =>
            t.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c] is DBNull ? null : r[c]))),
        decimal d => (double)d,
        Enum e => Convert.ToInt64(e, CultureInfo.InvariantCulture),
        DateTime dt => dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
        _ => value
    };

    /// <summary>
    /// An output parameter takes the column of the same name from the last result set's first row;
    /// an id-like one that no column names takes the row id of the last insert.
    /// </summary>
    private static void SetOutputs(IReadOnlyList<StandInParameter> parameters, Result result, SqliteConnection connection, SqliteTransaction? transaction)
    {
        foreach (var p in parameters.Where(p => p.Direction is ParameterDirection.Output or ParameterDirection.InputOutput or ParameterDirection.ReturnValue))
        {
            var name = Bare(p.ParameterName);
            var last = result.Tables.LastOrDefault(t => t.Columns.Contains(name) && t.Rows.Count > 0);
            // A ReturnValue parameter gets the last inserted row id, not a RETURN status as on SQL
            // Server. An output that no column or id fills keeps its value.
            object? value = last != null ? last.Rows[0][name]
                : IsIdName(name) || p.Direction == ParameterDirection.ReturnValue ? result.NewId ?? Scalar(connection, transaction, "SELECT last_insert_rowid()")
                : null;
            if (value == null) continue;
            // As SQL Server's provider does, the value comes back in the parameter's declared type.
            var type = p.DbType switch
            {
                DbType.Int32 => typeof(int), DbType.Int64 => typeof(long), DbType.Int16 => typeof(short),
                DbType.Boolean => typeof(bool), DbType.Decimal or DbType.Currency => typeof(decimal), DbType.Double => typeof(double),
                DbType.String or DbType.AnsiString => typeof(string), DbType.DateTime or DbType.DateTime2 => typeof(DateTime),
                _ => null
            };
            // With DbType left at Object, no conversion runs and the value keeps SQLite's type.
            p.Value = value is DBNull || type == null ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    private static object? Scalar(SqliteConnection connection, SqliteTransaction? transaction, string sql)
    {
        using var cmd = connection.CreateCommand();
        cmd.Transaction = transaction;
        cmd.CommandText = sql;
        return cmd.ExecuteScalar();
    }

    private static bool IsIdName(string name) => Regex.IsMatch(name, @"^id|id$", RegexOptions.IgnoreCase);

    private static readonly Regex VerbPattern = new(
        @"^(Insert|Update|Save|Add|Set|Create|Upsert|Modify|Edit|Select|Get|List|Search|Check|Fetch|Load|Retrieve|Find|Delete|Remove|Toggle|Enable|Disable|Activate|Deactivate)(?=[A-Z0-9_]|all)",
        RegexOptions.Compiled);

    /// <summary>
    /// The table key of a name: without a usp_/sp_ prefix, verbs, a leading All, and trailing By.../With..., Details,
    /// List, New and plural s, lower-cased. Tables whose names come to the same key are one table.
    /// </summary>
    internal static string TableKey(string name, out string verb)
    {
        var rest = Regex.Replace(name, @"^(usp_?|sp_|proc_)", "", RegexOptions.IgnoreCase);
        rest = char.ToUpperInvariant(rest[0]) + rest[1..];
        verb = "";
        for (Match m; (m = VerbPattern.Match(rest)).Success;)
        {
            if (verb.Length == 0) verb = m.Value;
            rest = rest[m.Length..].TrimStart('_');
            if (rest.Length == 0) break;
            rest = char.ToUpperInvariant(rest[0]) + rest[1..];
        }
        rest = Regex.Replace(rest, @"^All(?=[A-Z_])", "", RegexOptions.IgnoreCase);
        for (string before; (before = rest) != (rest = Regex.Replace(rest, @"(?<=.)((By|With)[A-Z0-9]\w*|Details?|List|New|_)$", "")) ;) { }
        rest = Regex.Replace(rest, @"(?<=.{3})((?<=ch|sh|x|ss)es|s)$", "");
        return rest.ToLowerInvariant();
    }

    private static List<string> Columns(SqliteConnection connection, SqliteTransaction? transaction, string table)
    {
        using var cmd = connection.CreateCommand();
        cmd.Transaction = transaction;
        cmd.CommandText = $"SELECT name FROM pragma_table_info('{table}')";
        var list = new List<string>();
        using var r = cmd.ExecuteReader();
        while (r.Read()) list.Add(r.GetString(0));
        return list;
    }

    private static string? FindTable(SqliteConnection connection, SqliteTransaction? transaction, string key)
    {
        using var cmd = connection.CreateCommand();
        cmd.Transaction = transaction;
        cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name";
        using var r = cmd.ExecuteReader();
        var names = new List<string>();
        while (r.Read()) names.Add(r.GetString(0));
        return names.FirstOrDefault(n => string.Equals(n, key, StringComparison.OrdinalIgnoreCase))
            ?? names.FirstOrDefault(n => TableKey(n, out _) == key);
    }

    private static bool IsSet(object? v) => v switch
    {
        null or DBNull or DataTable => false,
        string s => s.Length > 0,
        bool b => b,
        DateTime d => d != default,
        IConvertible c when v.GetType().IsPrimitive || v is decimal => c.ToDecimal(CultureInfo.InvariantCulture) != 0,
        _ => true
    };

    /// <summary>
    /// Any procedure without SQL under procedures/ is answered here. For example,
    /// usp_GetAllAgencyListByBranch has the verb Get and the key agency, so it is handled by
    /// Select.
    /// </summary>
    private Result Generic(string name, SqliteConnection connection, SqliteTransaction? transaction, List<StandInParameter> parameters)
    {
        var key = TableKey(name, out var verb);
        var table = FindTable(connection, transaction, key);
        var inputs = parameters
            .Where(p => p.Direction is ParameterDirection.Input or ParameterDirection.InputOutput && p.Value is not DataTable)
            .GroupBy(p => Bare(p.ParameterName), StringComparer.OrdinalIgnoreCase).Select(g => g.First()).ToList();
        var flagDisable = inputs.Any(p => Regex.IsMatch(Bare(p.ParameterName), "disable|toggle", RegexOptions.IgnoreCase) && p.Value is true);
        switch (verb)
        {
            case "Insert" or "Update" or "Save" or "Add" or "Set" or "Create" or "Upsert" or "Modify" or "Edit":
                return Upsert(connection, transaction, table ?? key, table == null, inputs);
            case "Delete" or "Remove" when !flagDisable:
                return Delete(connection, transaction, table, inputs);
            case "Delete" or "Remove" or "Toggle" or "Enable" or "Disable" or "Activate" or "Deactivate":
                return Toggle(connection, transaction, table, inputs, verb);
            default:
                return Select(connection, transaction, table, inputs, verb == "Search");
        }
    }

    private static StandInParameter? KeyParameter(List<StandInParameter> inputs, string table, bool mustBeSet)
    {
        var ids = inputs.Where(p => IsIdName(Bare(p.ParameterName)) && (!mustBeSet || IsSet(p.Value))
            && (p.Value is null or DBNull || p.Value.GetType().IsPrimitive || p.Value is decimal)).ToList();
        var bare = table.Replace("_", "").ToLowerInvariant();
        return ids.FirstOrDefault(p => Bare(p.ParameterName).Equals("id", StringComparison.OrdinalIgnoreCase))
            ?? ids.FirstOrDefault(p => Bare(p.ParameterName).ToLowerInvariant().Contains(TableKey(table, out _)))
            ?? ids.FirstOrDefault(p => bare.Length > 0 && Bare(p.ParameterName).ToLowerInvariant().Contains(bare))
            ?? ids.FirstOrDefault();
    }

    private Result Upsert(SqliteConnection connection, SqliteTransaction? transaction, string table, bool create, List<StandInParameter> inputs)
    {
        // A missing table or column is created, with no declared column type, where SQL Server
        // reports an invalid name.
        if (create) RunSql(connection, transaction, $"CREATE TABLE IF NOT EXISTS [{table}] (Id INTEGER PRIMARY KEY AUTOINCREMENT)", Array.Empty<StandInParameter>());
        var columns = Columns(connection, transaction, table);
        foreach (var p in inputs.Where(p => !columns.Contains(Bare(p.ParameterName), StringComparer.OrdinalIgnoreCase)))
        {
            RunSql(connection, transaction, $"ALTER TABLE [{table}] ADD COLUMN [{Bare(p.ParameterName)}]", Array.Empty<StandInParameter>());
        }
        var keyParameter = KeyParameter(inputs, table, mustBeSet: false);
        var keyName = keyParameter == null ? "Id" : Bare(keyParameter.ParameterName);
        long? id = keyParameter != null && IsSet(keyParameter.Value) ? Convert.ToInt64(keyParameter.Value, CultureInfo.InvariantCulture) : null;
        var exists = id != null && Convert.ToInt64(RunSql(connection, transaction,
            $"SELECT COUNT(*) FROM [{table}] WHERE [{keyName}] = @id", new[] { new StandInParameter("id", id) }).Tables[0].Rows[0][0]) > 0;
        var others = inputs.Where(p => p != keyParameter).ToList();
        if (exists)
        {
            if (others.Count > 0)
            {
                RunSql(connection, transaction, $"UPDATE [{table}] SET {string.Join(", ", others.Select(p => $"[{Bare(p.ParameterName)}] = @{Bare(p.ParameterName)}"))} WHERE [{keyName}] = @{keyName}", inputs);
            }
        }
        else
        {
            // The key value is not inserted. A key of 50 that matches no row gives a new row with
            // Id, say, 3, and the key column is then set to 3.
            var names = others.Select(p => Bare(p.ParameterName)).ToList();
            RunSql(connection, transaction, names.Count == 0
                ? $"INSERT INTO [{table}] DEFAULT VALUES"
                : $"INSERT INTO [{table}] ({string.Join(", ", names.Select(n => $"[{n}]"))}) VALUES ({string.Join(", ", names.Select(n => "@" + n))})", others);
            id = (long)Scalar(connection, transaction, "SELECT last_insert_rowid()")!;
            if (!keyName.Equals("Id", StringComparison.OrdinalIgnoreCase))
            {
                RunSql(connection, transaction, $"UPDATE [{table}] SET [{keyName}] = Id WHERE Id = @id", new[] { new StandInParameter("id", id) });
            }
        }
        var result = new Result { Affected = 1, NewId = id };
        var row = new DataTable();
        row.Columns.Add("Id", typeof(long));
        if (!keyName.Equals("Id", StringComparison.OrdinalIgnoreCase)) row.Columns.Add(keyName, typeof(long));
        row.Rows.Add(row.Columns.Count == 1 ? new object[] { id! } : new object[] { id!, id! });
        result.Tables.Add(row);
        return result;
    }

    private static Result Select(SqliteConnection connection, SqliteTransaction? transaction, string? table, List<StandInParameter> inputs, bool like)
    {
        // A missing table gives one empty result set instead of an error.
        if (table == null) return new Result { Tables = { new DataTable() } };
        var columns = Columns(connection, transaction, table);
        var filters = inputs.Where(p => IsSet(p.Value) && columns.Contains(Bare(p.ParameterName), StringComparer.OrdinalIgnoreCase))
            .Select(p => like && p.Value is string
                ? $"[{Bare(p.ParameterName)}] LIKE '%' || @{Bare(p.ParameterName)} || '%'"
                : $"[{Bare(p.ParameterName)}] = @{Bare(p.ParameterName)}").ToList();
        var sql = $"SELECT * FROM [{table}]" + (filters.Count > 0 ? " WHERE " + string.Join(" AND ", filters) : "") + " ORDER BY Id";
        return RunSql(connection, transaction, sql, inputs);
    }

    private static Result Delete(SqliteConnection connection, SqliteTransaction? transaction, string? table, List<StandInParameter> inputs)
    {
        var keyParameter = table == null ? null : KeyParameter(inputs, table, mustBeSet: true);
        // With no table or no set id-like parameter, nothing is deleted and one empty result set
        // comes back.
        if (keyParameter == null) return new Result { Tables = { new DataTable() } };
        var column = Columns(connection, transaction, table!).FirstOrDefault(c => c.Equals(Bare(keyParameter.ParameterName), StringComparison.OrdinalIgnoreCase)) ?? "Id";
        var result = RunSql(connection, transaction, $"DELETE FROM [{table}] WHERE [{column}] = @key", new[] { new StandInParameter("key", keyParameter.Value) });
        result.Tables.Add(Single("Count", result.Affected));
        return result;
    }

    private static Result Toggle(SqliteConnection connection, SqliteTransaction? transaction, string? table, List<StandInParameter> inputs, string verb)
    {
        var keyParameter = table == null ? null : KeyParameter(inputs, table, mustBeSet: true);
        if (keyParameter == null) return new Result { Tables = { new DataTable() } };
        var columns = Columns(connection, transaction, table!);
        var keyColumn = columns.FirstOrDefault(c => c.Equals(Bare(keyParameter.ParameterName), StringComparison.OrdinalIgnoreCase)) ?? "Id";
        var flag = new[] { "IsActive", "Active", "IsEnabled", "Enabled", "Status" }
            .FirstOrDefault(f => columns.Contains(f, StringComparer.OrdinalIgnoreCase)) ?? "IsActive";
        if (!columns.Contains(flag, StringComparer.OrdinalIgnoreCase))
        {
            // A table with no active flag first gets an IsActive column with a default of 1.
            RunSql(connection, transaction, $"ALTER TABLE [{table}] ADD COLUMN [{flag}] DEFAULT 1", Array.Empty<StandInParameter>());
        }
        var value = verb switch
        {
            "Enable" or "Activate" => "1",
            "Disable" or "Deactivate" => "0",
            _ => $"CASE WHEN IFNULL([{flag}], 1) IN (1, '1', 'true', 'True') THEN 0 ELSE 1 END"
        };
        var result = RunSql(connection, transaction, $"UPDATE [{table}] SET [{flag}] = {value} WHERE [{keyColumn}] = @key",
            new[] { new StandInParameter("key", keyParameter.Value) });
        result.Tables.Add(Single("Count", result.Affected));
        return result;
    }

    private static DataTable Single(string column, object value)
    {
        var t = new DataTable();
        t.Columns.Add(column, value.GetType());
        t.Rows.Add(value);
        return t;
    }
}
