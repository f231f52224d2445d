/*
 * Looks up the country data for a client IP through one stored procedure. It returns the first
 * row, or null when none comes back. Unlike the other repositories, errors propagate to the
 * caller.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.IPSettings;

public class IPSettingsRepository : IIPSettingsRepository
{
    private readonly IDbConnectionFactory _connectionFactory;

    public IPSettingsRepository(IDbConnectionFactory connectionFactory) => _connectionFactory = connectionFactory;

    public async Task<IPSettingsDTO?> SelectCountryCodebyIp(string clientIp)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@ClientIp", clientIp, DbType.String);
        var rows = await conn.QueryAsync<IPSettingsDTO>("SelectCountryCodebyIp", p, commandType: CommandType.StoredProcedure);
        return rows.FirstOrDefault();
    }
}
