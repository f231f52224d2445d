/*
 * Supplies the list of flight APIs to choose from for balance checks, read from a stored procedure
 * with the transaction type fixed at 1 and mapped by Dapper straight onto ApiOptionDTO by column
 * name.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.ApiBalanceCheck;

/// <summary>
/// Looks up the flight APIs (TransactionTypeId=1).
/// </summary>
public class ApiBalanceCheckRepository : IApiBalanceCheckRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<ApiBalanceCheckRepository> _logger;

    public ApiBalanceCheckRepository(IDbConnectionFactory cf, ILogger<ApiBalanceCheckRepository> logger)
    { _cf = cf; _logger = logger; }

    public async Task<List<ApiOptionDTO>> GetFlightApis()
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // The procedure filters by transaction type, and this method always passes Flight.
            p.Add("@TransactionTypeId", (int)TransactionType.Flight, DbType.Int32);
            var rows = await conn.QueryAsync<ApiOptionDTO>(
                "SelectAPINameByType", p, commandType: CommandType.StoredProcedure);
            return rows.ToList();
        }
        catch (Exception ex)
        {
            // Any exception yields an empty list, which callers cannot tell apart from having no
            // flight APIs.
            _logger.LogWarning(ex, "SelectAPINameByType failed for Flight (TransactionTypeId=1)");
            return new List<ApiOptionDTO>();
        }
    }
}
