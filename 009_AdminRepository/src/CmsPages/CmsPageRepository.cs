/*
 * Reads, saves, deletes and toggles CMS page rows through stored procedures. Each call opens its
 * own connection from the injected factory and disposes it on return. Every public method catches
 * any exception, logs a warning and returns an empty list, null, false or 0, so callers see a
 * failure only as an empty result. Rows come back as dynamic dictionaries, and Map turns them into
 * DTOs. Toggle never calls the database itself: it reads the row through GetById and writes it
 * back through Save.
 */
using System.Data;
using Admin.DataTypes;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.CmsPages
{
    public class CmsPageRepository : ICmsPageRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<CmsPageRepository> _logger;

        public CmsPageRepository(IDbConnectionFactory cf, ILogger<CmsPageRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        // @SearchQuery is a WHERE fragment; the page name is reduced to letters, digits, hyphens,
        // underscores and spaces before it is placed inside the quoted literal.
        public async Task<List<CmsPageItemDTO>> GetByPageName(string pageName)
        {
            // A blank or whitespace-only name returns an empty list without opening a connection.
            if (string.IsNullOrWhiteSpace(pageName))
                return new List<CmsPageItemDTO>();

            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                // Example: "about-us" stays "about-us". char.IsLetterOrDigit accepts letters from
                // any script, so non-Latin page names keep their letters.
                var safe = new string(pageName.Where(ch => char.IsLetterOrDigit(ch) || ch == '-' || ch == '_' || ch == ' ').ToArray());
                p.Add("@SearchQuery", $" PageName='{safe}' ", DbType.String);
                var rows = await c.QueryAsync("SelectCmsDetails", p, commandType: CommandType.StoredProcedure);
                // Dapper's non-generic QueryAsync yields rows that implement IDictionary<string,
                // object>, which is what allows the cast and the hand-off to Map.
                return rows.Cast<IDictionary<string, object>>().ToList().Select(Map).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectCmsDetails failed for PageName={PageName}", pageName);
                return new List<CmsPageItemDTO>();
            }
        }

        public async Task<CmsPageItemDTO?> GetById(long id)
        {
            // A zero or negative id is treated as not found, with no database call.
            if (id <= 0) return null;

            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@Id", id, DbType.Int64);
                var rows = (await c.QueryAsync("SelectCmsDetailsById", p, commandType: CommandType.StoredProcedure))
                    .Cast<IDictionary<string, object>>().ToList();
                // If the procedure returns more than one row, only the first is mapped.
                return rows.Count > 0 ? Map(rows[0]) : null;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectCmsDetailsById failed for Id={Id}", id);
                return null;
            }
        }

        // UpdateCmsDetailsnew takes a SINGLE parameter object for both insert and update.
        // Fields the request doesn't carry are sent as fixed non-null defaults.
        public async Task<bool> Save(CmsPageItemSaveRequest req)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@PageName", req.PageName ?? string.Empty, DbType.String);
                p.Add("@Title", req.Title ?? string.Empty, DbType.String);
                p.Add("@Description", req.Description ?? string.Empty, DbType.String);
                // A missing language becomes "en". The other missing strings are sent as empty
                // strings, not NULL.
                p.Add("@Language", req.Language ?? "en", DbType.String);
                p.Add("@SubPageAllowed", false, DbType.Boolean);
                p.Add("@IsActive", req.IsActive, DbType.Boolean);
                p.Add("@Id", req.Id, DbType.Int64);
                p.Add("@ParentId", 0L, DbType.Int64);

                // Flag=1 edit, Flag=0 insert.
                p.Add("@Flag", req.Id > 0 ? 1 : 0, DbType.Int32);

                p.Add("@AgencyID", 0, DbType.Int32);
                p.Add("@Category", "0", DbType.String);
                // Every save stamps the current UTC time, edits included.
                p.Add("@Date", DateTime.UtcNow, DbType.DateTime);
                p.Add("@Heading", string.Empty, DbType.String);
                // Image stays NULL unless a value is present.
                p.Add("@Image", string.IsNullOrWhiteSpace(req.Image) ? (object)DBNull.Value : req.Image, DbType.String);

                var affected = await c.ExecuteAsync("UpdateCmsDetailsnew", p, commandType: CommandType.StoredProcedure);
                // Any non-negative count, zero included, is reported as success. Only an exception
                // produces false.
                return affected >= 0;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "UpdateCmsDetailsnew failed for Id={Id} PageName={PageName}", req.Id, req.PageName);
                return false;
            }
        }

        // Hard delete by id.
        public async Task<int> Delete(long id)
        {
            // A zero or negative id returns 0 affected rows without a database call.
            if (id <= 0) return 0;
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@Id", id, DbType.Int64);
                // The result is the row count that ExecuteAsync reports.
                return await c.ExecuteAsync("DeleteCmsDetailsById", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "DeleteCmsDetailsById failed for Id={Id}", id);
                return 0;
            }
        }

        // Flips IsActive by re-saving the current row.
        public async Task<int> Toggle(long id)
        {
            // Because the read goes through GetById, a bad id, a missing row and a failed read all
            // end here as 0.
            var current = await GetById(id);
            if (current == null) return 0;

            var req = new CmsPageItemSaveRequest
            {
                Id = current.Id,
                PageName = current.PageName ?? string.Empty,
                Title = current.Title ?? string.Empty,
                Description = current.Description,
                Language = current.Language ?? "en",
                IsActive = !current.IsActive,
                Image = current.Image,
            };
            // Save resends its fixed defaults, so a toggle also rewrites Date to the current UTC
            // time, ParentId to 0 and SubPageAllowed to false. A null Description is sent as an
            // empty string.
            var ok = await Save(req);
            // The return value is a 1/0 success marker, not the number of rows changed.
            return ok ? 1 : 0;
        }

        /// <summary>
        /// Both reads share this mapper, so SelectCmsDetails and SelectCmsDetailsById must return
        /// the same column names.
        /// </summary>
        private static CmsPageItemDTO Map(IDictionary<string, object?> d) => new()
        {
            Id = RowAccess.GetLong(d, "Id"),
            PageName = RowAccess.GetString(d, "PageName"),
            Title = RowAccess.GetString(d, "Title"),
            Description = RowAccess.GetString(d, "Description"),
            Language = RowAccess.GetString(d, "Language"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
            Date = RowAccess.GetDateTime(d, "Date"),
            Image = RowAccess.GetString(d, "Image"),
        };
    }
}
