/*
 * Reads, saves, toggles and deletes hotel cancellation policy markups through stored procedures,
 * with each method creating its own connection from the injected factory and disposing it on
 * return. Unlike the loyalty repository, reads let Dapper map result columns straight onto the DTO
 * types by name. Save and Delete each take a single scalar back from their procedure and convert
 * it to a number, using 0 when nothing comes back. ToggleActive returns the affected-row count.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.HotelCancellationPolicyMarkup
{
    /// <summary>
    /// HotelCancellationPolicyMarkup database access over stored procedures with async Dapper.
    /// The list and detail queries share one @MarkupId-parameterised procedure; a list call
    /// passes 0 as the filter.
    /// </summary>
    public class HotelCancellationPolicyMarkupRepository : IHotelCancellationPolicyMarkupRepository
    {
        private readonly IDbConnectionFactory _connections;

        public HotelCancellationPolicyMarkupRepository(IDbConnectionFactory connections)
        {
            _connections = connections;
        }

        public async Task<List<HotelCancellationPolicyMarkupListRow>> GetList()
        {
            using var conn = _connections.Create();

            var parameters = new DynamicParameters();
            // Typed Int64, like GetById's parameter, because both calls go to the same procedure.
            parameters.Add("@MarkupId", 0L, DbType.Int64);

            var rows = await conn.QueryAsync<HotelCancellationPolicyMarkupListRow>(
                "GetAllHotelCancellationPolicyMarkups", parameters, commandType: CommandType.StoredProcedure);

            return rows.ToList();
        }

        public async Task<HotelCancellationPolicyMarkupDetail?> GetById(long markupId)
        {
            using var conn = _connections.Create();

            var parameters = new DynamicParameters();
            parameters.Add("@MarkupId", markupId, DbType.Int64);

            // Only the first row is kept, and null means no row came back; its columns bind to
            // HotelCancellationPolicyMarkupDetail properties by name.
            return await conn.QueryFirstOrDefaultAsync<HotelCancellationPolicyMarkupDetail>(
                "GetAllHotelCancellationPolicyMarkups", parameters, commandType: CommandType.StoredProcedure);
        }

        public async Task<long> Save(SaveHotelCancellationPolicyMarkupRequest req, string? userName)
        {
            using var conn = _connections.Create();

            var parameters = new DynamicParameters();
            parameters.Add("@MarkupId", req.MarkupId, DbType.Int64);
            parameters.Add("@IATABranchID", req.BranchId, DbType.Int32);
            parameters.Add("@AgencyID", req.AgencyId, DbType.Int64);
            parameters.Add("@ApiID", req.ApiId, DbType.Int32);
            // Markup is bound as Double, unlike the Decimal amounts used for loyalty rules.
            parameters.Add("@Markup", req.Markup, DbType.Double);
            parameters.Add("@IsPercentage", req.IsPercentage, DbType.Boolean);
            parameters.Add("@IsActive", req.IsActive, DbType.Boolean);
            // CreatedBy and ModifiedBy both receive the caller's name, and a null name or
            // SalesChannel is sent as an empty string instead of a database null.
            parameters.Add("@CreatedBy", userName ?? string.Empty, DbType.String);
            // The local clock at the moment of the call, sent on every save.
            parameters.Add("@CreatedOn", DateTime.Now, DbType.DateTime);
            parameters.Add("@ModifiedBy", userName ?? string.Empty, DbType.String);
            parameters.Add("@SalesChannel", req.SalesChannel ?? string.Empty, DbType.String);

            // Returns the saved Id, 0 when the procedure returns nothing.
            var result = await conn.ExecuteScalarAsync(
                "SaveHotelCancellationPolicyMarkup", parameters, commandType: CommandType.StoredProcedure);

            return result is null ? 0 : Convert.ToInt64(result);
        }

        public async Task<int> ToggleActive(long markupId)
        {
            using var conn = _connections.Create();
            // An anonymous object is used here, so Dapper takes the parameter name id from the
            // property and infers its type from the long value.
            return await conn.ExecuteAsync(
                "ToggleHotelCancellationPolicyMarkupActive", new { id = markupId }, commandType: CommandType.StoredProcedure);
        }

        public async Task<int> Delete(long markupId)
        {
            using var conn = _connections.Create();

            var parameters = new DynamicParameters();
            parameters.Add("@MarkupId", markupId, DbType.Int64);

            // The result is the procedure's single returned value, not a row count; for example, a
            // returned 1 gives 1, and no value gives 0.
            var result = await conn.ExecuteScalarAsync(
                "DeleteHotelCancellationPolicyMarkup", parameters, commandType: CommandType.StoredProcedure);

            return result is null ? 0 : Convert.ToInt32(result);
        }
    }
}
