/*
 * Reads and writes tax configuration entries through four stored procedures, one short-lived
 * connection per call. GetList and GetById turn each dynamic result row into a TaxConfigurationRow
 * through MapRow. Save sends one procedure call for both inserts and updates and returns the
 * scalar the procedure yields. Delete returns the affected-row count that ExecuteAsync reports. No
 * state is shared between calls, so methods can be called in any order.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;

namespace Admin.Repository.TaxConfiguration
{
    /// <summary>
    /// Dapper repository for tax configuration entries.
    /// Procs used: SelectAllTaxConfigDetails, SelectTaxConfigById,
    /// UpdateTaxConfigDetails, DeleteTaxConfigDetails.
    /// </summary>
    public class TaxConfigurationRepository : ITaxConfigurationRepository
    {
        private readonly IDbConnectionFactory cf;
        public TaxConfigurationRepository(IDbConnectionFactory cf) { this.cf = cf; }

        public async Task<List<TaxConfigurationRow>> GetList(int iataBranchId, int agencyId,
            int transactionTypeId, int subPropertyId, string? country)
        {
            // Each call gets its own connection from the factory, and the using declaration
            // disposes it when the method returns, so no connection outlives a single query.
            using var conn = cf.Create();
            var p = new DynamicParameters();
            p.Add("@IATABranchId", iataBranchId, DbType.Int32);
            p.Add("@AgencyId", agencyId, DbType.Int32);
            p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);
            // The repository's SubPropertyId is sent under the procedure's SubTransaction name;
            // MapRow reads it back from the same column name.
            p.Add("@SubTransaction", subPropertyId, DbType.Int32);
            // An empty or whitespace-only country is sent as null rather than as text, so "" and "
            // " reach the procedure the same way as a missing country.
            p.Add("@CountryName", string.IsNullOrWhiteSpace(country) ? null : country, DbType.String);
            // Dapper's untyped rows are cast to a dictionary keyed by column name, which is the
            // form MapRow reads.
            return (await conn.QueryAsync("SelectAllTaxConfigDetails", p, commandType: CommandType.StoredProcedure))
                .ToList().Select(r => MapRow((IDictionary<string, object?>)r)).ToList();
        }

        public async Task<TaxConfigurationRow?> GetById(int taxId)
        {
            using var conn = cf.Create();
            var p = new DynamicParameters();
            p.Add("@TaxId", taxId, DbType.Int32);
            // Only the first row is used if the procedure returns several; no row gives null, and
            // the method then returns null without calling MapRow.
            var row = await conn.QueryFirstOrDefaultAsync("SelectTaxConfigById", p, commandType: CommandType.StoredProcedure);
            return row is null ? null : MapRow((IDictionary<string, object?>)row);
        }

        public async Task<int> Save(SaveTaxConfigurationRequest req, string userName, bool disable)
        {
            using var conn = cf.Create();
            // One timestamp is taken so Date and UpdatedDate carry the same local time in a single
            // save.
            var now = DateTime.Now;
            var p = new DynamicParameters();
            p.Add("@TaxId", req.TaxId, DbType.Int32);
            // Null rate strings are sent as "0" and null text fields as empty strings, so the
            // procedure gets no null for these inputs.
            p.Add("@TaxRate", req.NetTax ?? "0", DbType.String);
            p.Add("@Date", now, DbType.DateTime);
            p.Add("@IsPercentage", req.NetTaxIsPercentage, DbType.Boolean);
            p.Add("@IsActive", req.IsActive, DbType.Boolean);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@TransactionTypeId", req.TransactionTypeId, DbType.Int32);
            p.Add("@SubTransaction", req.SubPropertyId, DbType.Int32);
            p.Add("@AgencyId", req.AgencyId, DbType.Int32);
            p.Add("@CountryName", req.Country ?? string.Empty, DbType.String);
            p.Add("@Disable", disable, DbType.Boolean);
            // The flag follows from TaxId alone: TaxId 0 sends EditFlag 0 (insert path), while
            // TaxId 17 sends EditFlag 1 (edit path).
            p.Add("@EditFlag", req.TaxId > 0 ? 1 : 0, DbType.Int32);
            // The same user name fills both CreatedBy and UpdatedBy, whether the call inserts or
            // edits.
            p.Add("@CreatedBy", userName ?? string.Empty, DbType.String);
            p.Add("@UpdatedDate", now, DbType.DateTime);
            p.Add("@UpdatedBy", userName ?? string.Empty, DbType.String);
            p.Add("@IsGST", req.IsGST, DbType.Boolean);
            p.Add("@IsVAT", req.IsVAT, DbType.Boolean);
            p.Add("@StateId", req.StateId, DbType.Int64);
            p.Add("@IGST", req.IGST ?? "0", DbType.String);
            p.Add("@IsIGSTType", req.IsIGSTType, DbType.Int16);
            p.Add("@CGST", req.CGST ?? "0", DbType.String);
            p.Add("@IsCGSTType", req.IsCGSTType, DbType.Int16);
            p.Add("@SGST", req.SGST ?? "0", DbType.String);
            p.Add("@IsSGSTType", req.IsSGSTType, DbType.Int16);
            p.Add("@ExtraTaxDesc", req.ExtraTaxDesc ?? string.Empty, DbType.String);
            p.Add("@ExtraTax", req.ExtraTax ?? "0", DbType.String);
            p.Add("@IsExtraTaxType", req.IsExtraTaxType, DbType.Int16);
            p.Add("@BookingType", req.BookingType ?? string.Empty, DbType.String);

            var id = await conn.ExecuteScalarAsync("UpdateTaxConfigDetails", p, commandType: CommandType.StoredProcedure);
            // A null scalar maps to 0. Any other value goes through Convert.ToInt32, so an id
            // returned as 42 (or as "42") gives 42.
            return id is null ? 0 : Convert.ToInt32(id);
        }

        public async Task<int> Delete(int taxId)
        {
            using var conn = cf.Create();
            var p = new DynamicParameters();
            p.Add("@TaxId", taxId, DbType.Int32);
            return await conn.ExecuteAsync("DeleteTaxConfigDetails", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Maps a result row. TaxType is derived from IsGST/IsVAT:
        /// "GST" when IsGST is set and IsVAT is not, otherwise "VAT".
        /// </summary>
        private static TaxConfigurationRow MapRow(IDictionary<string, object?> d)
        {
            // Both flags are read once up front because they feed IsGST, IsVAT and the derived
            // TaxType. With both set, or with neither set, TaxType comes out "VAT".
            bool gst = RowAccess.GetBool(d, "IsGST");
            bool vat = RowAccess.GetBool(d, "IsVAT");
            // Several properties take their values from differently named columns:
            // TransactionType, SubTransaction, TaxRate and CreatedBy fill TransactionTypeName,
            // SubPropertyId, NetTax and UserName. The Is…Type values are read as int and narrowed
            // to short.
            return new TaxConfigurationRow
            {
                TaxId = RowAccess.GetInt(d, "TaxId"),
                Date = RowAccess.GetDateTime(d, "Date"),
                IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
                IATABranchName = RowAccess.GetString(d, "IATABranchName"),
                AgencyId = RowAccess.GetInt(d, "AgencyId"),
                AgencyName = RowAccess.GetString(d, "AgencyName"),
                TransactionTypeId = RowAccess.GetInt(d, "TransactionTypeId"),
                TransactionTypeName = RowAccess.GetString(d, "TransactionType"),
                SubPropertyId = RowAccess.GetInt(d, "SubTransaction"),
                Country = RowAccess.GetString(d, "Country"),
                NetTax = RowAccess.GetString(d, "TaxRate"),
                NetTaxIsPercentage = RowAccess.GetBool(d, "IsPercentage"),
                IsActive = RowAccess.GetBool(d, "IsActive"),
                IsGST = gst,
                IsVAT = vat,
                TaxType = gst && !vat ? "GST" : "VAT",
                StateId = RowAccess.GetLong(d, "StateId"),
                StateName = RowAccess.GetString(d, "StateName"),
                StateCode = RowAccess.GetString(d, "StateCode"),
                IGST = RowAccess.GetString(d, "IGST"),
                IsIGSTType = (short)RowAccess.GetInt(d, "IsIGSTType"),
                CGST = RowAccess.GetString(d, "CGST"),
                IsCGSTType = (short)RowAccess.GetInt(d, "IsCGSTType"),
                SGST = RowAccess.GetString(d, "SGST"),
                IsSGSTType = (short)RowAccess.GetInt(d, "IsSGSTType"),
                ExtraTaxDesc = RowAccess.GetString(d, "ExtraTaxDesc"),
                ExtraTax = RowAccess.GetString(d, "ExtraTax"),
                IsExtraTaxType = (short)RowAccess.GetInt(d, "IsExtraTaxType"),
                BookingType = RowAccess.GetString(d, "BookingType"),
                UserName = RowAccess.GetString(d, "CreatedBy"),
            };
        }
    }
}
