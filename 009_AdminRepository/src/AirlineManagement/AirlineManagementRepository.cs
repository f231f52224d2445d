    /*
     * Reads, checks, saves and deletes airline rows through stored procedures, and every call
     * opens and disposes its own connection from the factory. Listing and single lookup both go
     * through LoadAll. LoadAll pulls every airline, and the filtering and paging then happen in
     * memory, so no filter ever reaches the database. ExistsByCode, Save and Delete each run one
     * procedure. On failure they log a warning and return a sentinel instead of throwing: true for
     * the existence check, -1 for writes.
     */
    using Admin.Repository.Connection;
    using Admin.DTO;
    using Dapper;
    using Microsoft.Extensions.Logging;

    namespace Admin.Repository.AirlineManagement;

    public class AirlineManagementRepository : IAirlineManagementRepository
    {
        /// <summary>
        /// Gives a fresh connection per call, and no method keeps a connection open after it
        /// returns.
        /// </summary>
        readonly IDbConnectionFactory df;
        readonly ILogger<AirlineManagementRepository> logger;

        public AirlineManagementRepository(IDbConnectionFactory cf, ILogger<AirlineManagementRepository> logger)
        {
            df = cf;
            this.logger = logger;
        }

        public async Task<(List<AirlineItemDTO> Rows, int Total)> ListPaged(string? codePrefix, int page, int pageSize)
        {
            var all = await LoadAll();
            var prefix = (codePrefix ?? string.Empty).Trim();
            IEnumerable<AirlineItemDTO> filtered = all;
            // A blank or whitespace-only prefix keeps the whole list. Otherwise codes must start
            // with the trimmed prefix, compared ignoring case, so a row with a null code never
            // matches.
            if (prefix.Length > 0)
                filtered = filtered.Where(a => (a.Code ?? string.Empty).StartsWith(prefix, StringComparison.OrdinalIgnoreCase));

            var list = filtered.ToList();
            // Out-of-range input is clamped, not rejected: a page below 1 becomes 1, and a size
            // below 1 or above 200 becomes 25. For example, page 3 with size 10 over 45 matches
            // skips 20 and returns matches 21 to 30. Page 6 returns no rows while Total stays 45.
            var p = page < 1 ? 1 : page;
            var s = pageSize < 1 || pageSize > 200 ? 25 : pageSize;
            var rows = list.Skip((p - 1) * s).Take(s).ToList();
            return (rows, list.Count);
        }

        public async Task<AirlineItemDTO?> GetByCode(string code)
        {
            // A blank code returns null without loading anything. Other codes are not trimmed, so
            // surrounding spaces prevent the case-insensitive match.
            if (string.IsNullOrWhiteSpace(code))
                return null;
            var all = await LoadAll();
            return all.FirstOrDefault(a => string.Equals(a.Code, code, StringComparison.OrdinalIgnoreCase));
        }

        // EXEC CheckAirlineCodeExists @Code -> nonzero if a row with this exact code exists.
        public async Task<bool> ExistsByCode(string code)
        {
            // A blank code reports false without a database call.
            if (string.IsNullOrWhiteSpace(code))
                return false;
            try
            {
                using var conn = df.Create();
                var p = new DynamicParameters();
                p.Add("@Code", code, System.Data.DbType.String);
                var n = await conn.ExecuteScalarAsync<int?>("CheckAirlineCodeExists", p, commandType: System.Data.CommandType.StoredProcedure);
                // A null scalar, for instance when the procedure returns no row, counts as not
                // existing.
                return (n ?? 0) > 0;
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "CheckAirlineCodeExists failed for Code={Code}", code);
                return true; // fail safe: treat as existing so a broken DB can't allow duplicates
            }
        }

        // EXEC UpdateAirline @Code, @AirlineCode, @Name, @ArabicName, @Flag -> rows affected, -1 on failure.
        public async Task<int> Save(AirlineSaveRequest req)
        {
            try
            {
                using var conn = df.Create();
                var p = new DynamicParameters();
                // Both codes are trimmed, and a blank OriginalCode falls back to the new code, so
                // @Code and @AirlineCode are equal unless the code changes. For example,
                // OriginalCode "AB" with Code " CD " sends @Code "AB" and @AirlineCode "CD". A
                // blank Arabic name takes the trimmed English name.
                var code = (req.Code ?? string.Empty).Trim();
                var original = string.IsNullOrWhiteSpace(req.OriginalCode) ? code : req.OriginalCode.Trim();
                var name = (req.Name ?? string.Empty).Trim();
                var arabic = string.IsNullOrWhiteSpace(req.AirlineArabic) ? name : req.AirlineArabic.Trim();
                // ID 0 sends an empty @Flag and any other ID sends "edit".
                var flag = req.ID == 0 ? string.Empty : "edit";
                p.Add("@Code", original, System.Data.DbType.String);
                p.Add("@AirlineCode", code, System.Data.DbType.String);
                p.Add("@Name", name, System.Data.DbType.String);
                p.Add("@ArabicName", arabic, System.Data.DbType.String);
                p.Add("@Flag", flag, System.Data.DbType.String);
                return await conn.ExecuteAsync("UpdateAirline", p, commandType: System.Data.CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "UpdateAirline (save) failed for Code={Code}", req.Code);
                return -1;
            }
        }

        // EXEC deleteAirline @Code -> rows affected, -1 on failure.
        public async Task<int> Delete(string code)
        {
            // A blank code returns 0 with no database call, the same value as a delete that
            // matched no row. -1 is kept for failures.
            if (string.IsNullOrWhiteSpace(code))
                return 0;
            try
            {
                using var conn = df.Create();
                var p = new DynamicParameters();
                p.Add("@Code", code, System.Data.DbType.String);
                return await conn.ExecuteAsync("deleteAirline", p, commandType: System.Data.CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "deleteAirline failed for Code={Code}", code);
                return -1;
            }
        }

        // The Arabic detail list first, the plain detail list as fallback. Empty when
        // neither can be read.
        async Task<List<AirlineItemDTO>> LoadAll()
        {
            try
            {
                using var conn = df.Create();
                List<IDictionary<string, object>> rows;
                // If the first procedure throws, the fallback runs on the same connection. If the
                // fallback also throws, or Create fails, the outer catch returns an empty list, so
                // callers see no airlines rather than an error.
                try
                {
                    var data = await conn.QueryAsync("SelectAllAirlinesArabicDetails", commandType: System.Data.CommandType.StoredProcedure);
                    rows = data.Cast<IDictionary<string, object>>().ToList();
                }
                catch (Exception ex)
                {
                    logger.LogDebug(ex, "SelectAllAirlinesArabicDetails not available — falling back to SelectAllAirlinesDetails");
                    var data = await conn.QueryAsync("SelectAllAirlinesDetails", commandType: System.Data.CommandType.StoredProcedure);
                    rows = data.Cast<IDictionary<string, object>>().ToList();
                }
                // Map joins each field with ??, so an alternate column name is used whenever the
                // first lookup gives null.
                return rows.Select(Map).ToList();
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "SelectAllAirlinesArabicDetails / SelectAllAirlinesDetails failed");
                return new List<AirlineItemDTO>();
            }
        }

        // Name and Arabic name fall back to their alternate column names.
        static AirlineItemDTO Map(IDictionary<string, object> d) => new()
        {
            ID = RowAccess.GetLong(d, "ID"),
            Code = RowAccess.GetString(d, "Code"),
            Name = RowAccess.GetString(d, "Name") ?? RowAccess.GetString(d, "Airline"),
            AirlineArabic = RowAccess.GetString(d, "AirlineArabic") ?? RowAccess.GetString(d, "ArabicName"),
            Logo = RowAccess.GetString(d, "Logo"),
            IsLcc = RowAccess.GetBool(d, "IsLcc")
        };
    }
