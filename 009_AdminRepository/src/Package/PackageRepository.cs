/*
 * Persists holiday packages through stored procedures, where each package is stored as a JSON copy
 * of the whole DTO plus separate columns. SavePackage serialises the item and also flattens its
 * multi-value id lists into comma-separated strings. GetPackage reverses this by deserialising the
 * JSON and then letting non-empty columns override what the JSON held. GetAllPackages builds
 * lighter list rows from the columns and takes the display fields from the JSON. Database and
 * serialisation errors propagate to the caller, except in list mapping, where bad JSON is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.Package
{
    public class PackageRepository : IPackageRepository
    {
        private readonly IDbConnectionFactory _conn;

        public PackageRepository(IDbConnectionFactory conn) => _conn = conn;

        /// <summary>
        /// Returns the scalar from InsertNdPackageItem as a long, or 0 when it yields null. The
        /// same PackageId parameter is sent for new and existing packages.
        /// </summary>
        public async Task<long> SavePackage(PackageItemDTO item)
        {
            using var c = _conn.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@PackageId", item.PackageId, System.Data.DbType.Int64);
            // The full DTO is stored as JSON, id lists included, so GetPackage can fall back on
            // these lists when a column is empty.
            parameters.Add("@item", JsonSerializer.Serialize(item, JsonOpts), System.Data.DbType.String);
            // For example, CountryId [3, 7] is sent as "3,7", and a null list is sent as an empty
            // string.
            parameters.Add("@CountryId", JoinIds(item.CountryId), System.Data.DbType.String);
            parameters.Add("@CityId", JoinIds(item.CityId), System.Data.DbType.String);
            parameters.Add("@IsActive", item.IsActive, System.Data.DbType.Boolean);
            parameters.Add("@Culture", item.Culture, System.Data.DbType.String);
            parameters.Add("@IataBranchIDs", item.IATABranchIDs ?? string.Empty, System.Data.DbType.String);
            parameters.Add("@Currency", item.Currency, System.Data.DbType.String);

            // Comma-separated id lists for the multi-value fields, so they can be
            // read back via dedicated columns instead of parsing the JSON blob.
            parameters.Add("@CategoryID", JoinIds(item.CategoryID), System.Data.DbType.String);
            parameters.Add("@RegionId", JoinIds(item.RegionID), System.Data.DbType.String);
            parameters.Add("@ThemeId", JoinIds(item.StaticPackageThemeId), System.Data.DbType.String);
            parameters.Add("@StyleId", JoinIds(item.StaticPackageStyleId), System.Data.DbType.String);

            parameters.Add("@IsRecommended", item.IsRecommended, System.Data.DbType.Boolean);
            parameters.Add("@IsDeal", item.IsDeal, System.Data.DbType.Boolean);
            parameters.Add("@IsBasedOnPackageTotalPrice", item.IsBasedOnPackageTotalPrice, System.Data.DbType.Boolean);
            parameters.Add("@IsPackageBasedOnPlanner", item.IsPackageBasedOnPlanner, System.Data.DbType.Boolean);
            parameters.Add("@IsEnquiry", item.IsEnquiry, System.Data.DbType.Boolean);

            // ExecuteScalarAsync reads only the first column of the first row that the procedure
            // returns.
            var result = await c.ExecuteScalarAsync("InsertNdPackageItem", parameters, commandType: System.Data.CommandType.StoredProcedure);
            return result == null ? 0 : Convert.ToInt64(result);
        }

        /// <summary>
        /// Both delete and activate pass only the package id and return the procedure's scalar as a
        /// long, or 0 when it is null.
        /// </summary>
        public async Task<long> DeletePackage(long packageId)
        {
            using var c = _conn.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@PackageId", packageId, System.Data.DbType.Int64);
            var result = await c.ExecuteScalarAsync("DeletePackageItem", parameters, commandType: System.Data.CommandType.StoredProcedure);
            return result == null ? 0 : Convert.ToInt64(result);
        }

        public async Task<long> ActivatePackage(long packageId)
        {
            using var c = _conn.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@PackageId", packageId, System.Data.DbType.Int64);
            var result = await c.ExecuteScalarAsync("ActivatePackageItem", parameters, commandType: System.Data.CommandType.StoredProcedure);
            return result == null ? 0 : Convert.ToInt64(result);
        }

        /// <summary>
        /// Each row is mapped by MapListItem, and rows whose JSON cannot be read still appear with
        /// only their column values.
        /// </summary>
        public async Task<List<PackageListItemDTO>> GetAllPackages()
        {
            using var c = _conn.Create();
            // GetPackage SP takes no parameters.
            var rows = (await c.QueryAsync(
                "GetPackage",
                null,
                commandType: System.Data.CommandType.StoredProcedure)).ToList();

            return rows.Select(MapListItem).ToList();
        }

        /// <summary>
        /// Returns null when the procedure gives no row, or when the first row has a missing or
        /// empty Item column. Only the first row is used.
        /// </summary>
        public async Task<PackageItemDTO?> GetPackage(long packageId)
        {
            using var c = _conn.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@PackageId", packageId, System.Data.DbType.Int64);

            var rows = (await c.QueryAsync(
                "SelectPackage",
                parameters,
                commandType: System.Data.CommandType.StoredProcedure)).ToList();

            if (rows.Count == 0) return null;

            // Dapper's dynamic rows implement this dictionary interface, which makes lookups by
            // column name possible.
            var row = (IDictionary<string, object>)rows[0];
            var itemJson = row.TryGetValue("Item", out var jsonObj) ? jsonObj?.ToString() : null;

            if (string.IsNullOrEmpty(itemJson))
                return null;

            // Malformed JSON throws here to the caller. A literal JSON null yields an empty DTO
            // that is then filled from the columns.
            var result = JsonSerializer.Deserialize<PackageItemDTO>(itemJson, JsonOpts) ?? new PackageItemDTO();

            // PackageId and IsActive always come from columns, so a missing or unparsable column
            // gives 0 or false even when the JSON held a value.
            result.PackageId = TryLong(row, "PackageId");
            result.IsActive = TryBool(row, "IsActive");
            // The column value wins, then the JSON value, and if both are null, Culture falls back
            // to "en" and Currency to an empty string.
            result.Culture = TryString(row, "Culture") ?? result.Culture ?? "en";
            result.Currency = TryString(row, "Currency") ?? result.Currency ?? string.Empty;
            result.IATABranchIDs = TryString(row, "IataBranchIDs") ?? result.IATABranchIDs;
            result.CategoryName = TryString(row, "CategoryName");

            // A non-empty column replaces the JSON list, and an empty or whitespace column keeps
            // it.
            result.CountryId = SplitIntList(TryString(row, "CountryId"), result.CountryId);
            result.CityId = SplitIntList(TryString(row, "CityId"), result.CityId);
            result.CategoryID = SplitIntList(TryString(row, "CategoryID"), result.CategoryID);
            result.RegionID = SplitIntList(TryString(row, "RegionId"), result.RegionID);
            result.StaticPackageThemeId = SplitIntList(TryString(row, "ThemeId"), result.StaticPackageThemeId);
            result.StaticPackageStyleId = SplitIntList(TryString(row, "StyleId"), result.StaticPackageStyleId);
            return result;
        }

        // ---------------------------------------------------------------
        // Helpers
        // ---------------------------------------------------------------

        // Multi-value fields flow as comma-separated ints. Null lists
        // collapse to an empty string.
        private static string JoinIds(IEnumerable<int>? list)
            => list is null ? string.Empty : string.Join(",", list);

        // A NULL / empty column keeps the list from the JSON blob rather
        // than wiping it.
        private static List<int> SplitIntList(string? raw, List<int>? fallback)
        {
            // The fallback is returned as it is, so when the JSON also lacked the list the
            // property is left as it was.
            if (string.IsNullOrWhiteSpace(raw)) return fallback!;
            // For example, "3, x,7,,0" splits into "3", " x", "7" and "0". These become 3, 0, 7
            // and 0, and dropping values that are not positive leaves [3, 7].
            return raw.Split(',', StringSplitOptions.RemoveEmptyEntries)
                      .Select(s => int.TryParse(s.Trim(), out var n) ? n : 0)
                      .Where(n => n > 0)
                      .ToList();
        }

        /// <summary>
        /// A null naming policy keeps C# property names exactly as they are, and the same options
        /// are used to write and read the JSON so that the names match.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOpts = new()
        {
            PropertyNamingPolicy = null,
            WriteIndented = false
        };

        /// <summary>
        /// Parses the column's text form, so a missing key, a null or unparsable text gives 0.
        /// </summary>
        private static long TryLong(IDictionary<string, object> row, string key)
            => row.TryGetValue(key, out var v) && v != null && long.TryParse(v.ToString(), out var n) ? n : 0;

        /// <summary>
        /// Gives true only when the column's text parses as the boolean true. A missing key, null,
        /// or text such as "1" gives false.
        /// </summary>
        private static bool TryBool(IDictionary<string, object> row, string key)
            => row.TryGetValue(key, out var v) && v != null && bool.TryParse(v.ToString(), out var n) && n;

        private static string? TryString(IDictionary<string, object> row, string key)
            => row.TryGetValue(key, out var v) ? v?.ToString() : null;

        /// <summary>
        /// Builds a list row from the columns, then copies name, validity dates, duration and
        /// branch from the JSON. Category name comes from the JSON only when the column was null or
        /// empty.
        /// </summary>
        private static PackageListItemDTO MapListItem(dynamic row)
        {
            var dict = (IDictionary<string, object>)row;
            var itemJson = dict.TryGetValue("Item", out var j) ? j?.ToString() : null;

            var item = new PackageListItemDTO
            {
                PackageId = TryLong(dict, "PackageId"),
                IsActive = TryBool(dict, "IsActive"),
                Culture = TryString(dict, "Culture"),
                Currency = TryString(dict, "Currency"),
                IATABranchIDs = TryString(dict, "IataBranchIDs"),
                CategoryName = TryString(dict, "CategoryName")
            };

            // Fill Packagename / ValidFrom / ValidTo / Duration / IataBranchID
            // from the JSON blob.
            if (!string.IsNullOrEmpty(itemJson))
            {
                try
                {
                    // A JSON error leaves the fields taken from the columns in place, and the
                    // JSON-only fields keep their defaults.
                    var inner = JsonSerializer.Deserialize<PackageItemDTO>(itemJson, JsonOpts);
                    if (inner is not null)
                    {
                        item.Packagename = inner.Packagename;
                        item.ValidFrom = inner.ValidFrom;
                        item.ValidTo = inner.ValidTo;
                        item.Duration = inner.Duration;
                        item.IataBranchID = inner.IataBranchID;
                        if (string.IsNullOrEmpty(item.CategoryName))
                            item.CategoryName = inner.CategoryName;
                    }
                }
                catch
                {
                    // Swallow JSON errors and keep the column values.
                }
            }
            return item;
        }
    }
}
