/*
 * Manages per-customer tax rules through stored procedures, with one new connection per call from
 * the injected factory. Reads come back as untyped Dapper rows; each row is cast to a column
 * dictionary and turned into a TaxManagementCustomerRow by MapRow. MapRow accepts several column
 * spellings, so the list and single-row procedures can both use it. Save and Delete instead read a
 * single scalar from their procedure and convert it to a number, using 0 when nothing is returned.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;

namespace Admin.Repository.TaxManagementCustomer;

public class TaxManagementCustomerRepository(IDbConnectionFactory cf) : ITaxManagementCustomerRepository
{
    public async Task<List<TaxManagementCustomerRow>> GetAll(int taxType)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@TaxType", taxType, DbType.Int32);
        var rows = await conn.QueryAsync(
            "GetAllTaxCustomer", p, commandType: CommandType.StoredProcedure);
        // Untyped Dapper rows implement IDictionary<string, object>, and that is what lets this
        // cast hand each row's columns to MapRow.
        return rows.Select(r => MapRow((IDictionary<string, object>)r)).ToList();
    }

    public async Task<TaxManagementCustomerRow?> GetById(long id)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@ID", id, DbType.Int64);
        var row = await conn.QueryFirstOrDefaultAsync(
            "GetTaxCustomer", p, commandType: CommandType.StoredProcedure);
        // QueryFirstOrDefaultAsync yields null when the procedure returns no rows, so the check
        // keeps MapRow from being called without data.
        return row == null ? null : MapRow((IDictionary<string, object>)row);
    }

    public async Task<long> Save(SaveTaxManagementCustomerRequest req, string userName)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@Id", req.Id, DbType.Int32);
        p.Add("@PropertyId", req.PropertyId, DbType.Int32);
        p.Add("@PlaceOfSupply", req.PlaceOfSupply, DbType.Int32);
        p.Add("@SupplierLocation", req.SupplierLocation, DbType.Int32);
        p.Add("@ApplyTax", req.ApplyTax, DbType.Int32);
        p.Add("@ValidityFrom", req.ValidityFrom, DbType.DateTime);
        p.Add("@ValidityTo", req.ValidityTo, DbType.DateTime);
        p.Add("@PriceFrom", req.PriceFrom, DbType.Double);
        p.Add("@PriceTo", req.PriceTo, DbType.Double);
        p.Add("@ExcludeSupplierCommission", req.ExcludeSupplierCommission, DbType.Boolean);
        p.Add("@CreatedBy", userName ?? string.Empty, DbType.String);
        p.Add("@Markup", req.Markup, DbType.Int32);
        p.Add("@PaymentGateWayCharge", req.PaymentGateWayCharge, DbType.Int32);
        p.Add("@ApplicableTax", req.ApplicableTax, DbType.Int32);
        p.Add("@TaxAppliedOn", req.TaxAppliedOn, DbType.Int32);
        p.Add("@TaxType", req.TaxType, DbType.Int32);
        p.Add("@HapId", req.HapId, DbType.Int32);
        // ExecuteScalarAsync takes the first column of the first result row, so a procedure that
        // selects 42 gives 42, and no row at all gives 0.
        var result = await conn.ExecuteScalarAsync(
            "SaveTaxCustomerData", p, commandType: CommandType.StoredProcedure);
        return result == null ? 0 : Convert.ToInt64(result);
    }

    public async Task<int> Delete(long id, string userName)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@Id", id, DbType.Int64);
        p.Add("@CreatedBy", userName ?? string.Empty, DbType.String);
        var result = await conn.ExecuteScalarAsync(
            "DeleteTaxCustomer", p, commandType: CommandType.StoredProcedure);
        // Uses the same scalar handling as Save, narrowed to int.
        return result == null ? 0 : Convert.ToInt32(result);
    }

    /// <summary>
    /// Builds a row from a column dictionary. Where two column names are tried, the second is used
    /// only when the first lookup gives null, so PropertyName falls back to TransactionType,
    /// PlaceOfSupplyName to RegionName and ApplicableTaxName to Title.
    /// </summary>
    private static TaxManagementCustomerRow MapRow(IDictionary<string, object> d)
    {
        var taxAppliedInt = RowAccess.GetInt(d, "TaxAppliedOn");
        // The cast accepts any integer. When the TaxApplied column gives null and this value is
        // above 0, the enum name is used instead. A value of 0 leaves TaxApplied null, and a value
        // with no named member prints as its digits.
        var taxApplied = (TaxAppliedOn)taxAppliedInt;
        return new TaxManagementCustomerRow
        {
            Id = RowAccess.GetInt(d, "Id"),
            PropertyId = RowAccess.GetInt(d, "PropertyId"),
            PropertyName = RowAccess.GetString(d, "PropertyName") ?? RowAccess.GetString(d, "TransactionType"),
            PlaceOfSupply = RowAccess.GetInt(d, "PlaceOfSupply"),
            PlaceOfSupplyName = RowAccess.GetString(d, "PlaceOfSupplyName") ?? RowAccess.GetString(d, "RegionName"),
            SupplierLocation = RowAccess.GetInt(d, "SupplierLocation"),
            SupplierLocationName = RowAccess.GetString(d, "SupplierLocationName"),
            ApplyTax = RowAccess.GetInt(d, "ApplyTax"),
            ValidityFrom = RowAccess.GetDateTime(d, "ValidityFrom"),
            ValidityTo = RowAccess.GetDateTime(d, "ValidityTo"),
            PriceFrom = RowAccess.GetDouble(d, "PriceFrom"),
            PriceTo = RowAccess.GetDouble(d, "PriceTo"),
            ExcludeSupplierCommission = RowAccess.GetBool(d, "ExcludeSupplierCommission"),
            Markup = RowAccess.GetInt(d, "Markup"),
            PaymentGateWayCharge = RowAccess.GetInt(d, "PaymentGateWayCharge"),
            TaxAppliedOn = taxAppliedInt,
            TaxApplied = RowAccess.GetString(d, "TaxApplied") ?? (taxAppliedInt > 0 ? taxApplied.ToString() : null),
            ApplicableTax = RowAccess.GetInt(d, "ApplicableTax"),
            ApplicableTaxName = RowAccess.GetString(d, "ApplicableTaxName") ?? RowAccess.GetString(d, "Title"),
            TaxType = RowAccess.GetInt(d, "TaxType"),
            HapId = RowAccess.GetInt(d, "HapIds"),
            CreatedBy = RowAccess.GetString(d, "CreatedBy"),
            CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
            ModifiedBy = RowAccess.GetString(d, "ModifiedBy"),
            ModifiedDate = RowAccess.GetDateTime(d, "ModifiiedDate")
                        ?? RowAccess.GetDateTime(d, "ModifiedDate"),
        };
    }
}
