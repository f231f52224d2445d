/*
 * Reads and writes currency exchange-rate rows through stored procedures. Each call opens its own
 * connection from the injected factory and disposes it when the method returns. Every read
 * converts Dapper's dynamic rows into column dictionaries and passes them through one shared Map,
 * so all three readers return CurrencyDTO objects of the same shape. Save and ToggleDisplayStatus
 * return the affected-row count that ExecuteAsync reports. Apart from the factory, no state
 * carries over between calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.Currency
{
    public class CurrencyRepository : ICurrencyRepository
    {
        private readonly IDbConnectionFactory _connectionFactory;

        public CurrencyRepository(IDbConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Passes isDisplay straight to the procedure as its display filter and maps every row it
        /// returns, in the order returned; an empty result gives an empty list.
        /// </summary>
        public async Task<List<CurrencyDTO>> GetByDisplay(int isDisplay)
        {
            using var conn = _connectionFactory.Create();
            var rows = await conn.QueryAsync(
                "SelectCurrencyRatesInfo",
                new DynamicParameters(new { @Isdisplay = isDisplay }),
                commandType: System.Data.CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }

        public async Task<List<CurrencyDTO>> GetAllForBranch(int iataBranchId)
        {
            using var conn = _connectionFactory.Create();
            var rows = await conn.QueryAsync(
                "SelectCurrencyRates",
                new DynamicParameters(new { @IsActive = 1 }),
                commandType: System.Data.CommandType.StoredProcedure);
            // All active rates for every branch are fetched first and narrowed in memory, so the
            // database receives the same request whichever branch is asked for.
            var list = rows.Cast<IDictionary<string, object>>().Select(Map).ToList();

            // Zero or a negative id means no branch filter: 0 returns every active row, while 3
            // keeps only rows whose IATABranchId is 3.
            if (iataBranchId > 0)
                list = list.Where(c => c.IATABranchId == iataBranchId).ToList();

            return list;
        }

        public async Task<CurrencyDTO?> GetById(int currencyMainId)
        {
            using var conn = _connectionFactory.Create();
            // Only the first row is used if the procedure returns several; no rows gives null
            // rather than an exception.
            var row = (await conn.QueryAsync(
                "SelectCurrencyDetailById",
                new DynamicParameters(new { @id = currencyMainId }),
                commandType: System.Data.CommandType.StoredProcedure))
                .FirstOrDefault();
            return row is null ? null : Map((IDictionary<string, object>)row);
        }

        public async Task<int> Save(CurrencyDTO currency)
        {
            using var conn = _connectionFactory.Create();
            var parameters = new DynamicParameters();
            // Null strings are sent as empty strings, so the procedure never receives a database
            // null for code, branch currency or user.
            parameters.Add("@CurrencyCode", currency.CurrencyCode ?? string.Empty);
            parameters.Add("@IATABranchCurrency", currency.IATABranchCurrency ?? string.Empty);
            // These double-to-decimal casts throw OverflowException for NaN, infinities or values
            // beyond decimal's range, before any command is sent.
            parameters.Add("@CurrencyRatio", (decimal)currency.ConvertedRatio);
            // Only the value 1 counts as an online rate; 0, 2 or -1 all send false.
            parameters.Add("@IsOnlineRate", currency.IsOnlineRate == 1);
            // A DecimalPoints text such as "2" is sent as 2; null, empty or non-numeric text such
            // as "two" is sent as 0.
            parameters.Add("@DecimalPoints", int.TryParse(currency.DecimalPoints, out var dp) ? dp : 0);
            parameters.Add("@UpdatedUser", currency.UserName ?? string.Empty);
            parameters.Add("@DeviationLimit", currency.DeviationLimit);
            // The timestamp comes from the application server's local clock, not from the
            // database.
            parameters.Add("@paramGetDate", DateTime.Now);
            parameters.Add("@IATABranchId", currency.IATABranchId);
            parameters.Add("@SupplierConversionRatio", (decimal)currency.SupplierConversionRatio);
            parameters.Add("@isSupplierCurrencyRatio", currency.isSupplierCurrencyRatio);
            parameters.Add("@Commision", (decimal)currency.Commision);
            parameters.Add("@IsPerCommission", currency.IsPerCommission);

            return await conn.ExecuteAsync(
                "SaveCurrencyDetailNew",
                parameters,
                commandType: System.Data.CommandType.StoredProcedure);
        }

        public async Task<int> ToggleDisplayStatus(int currencyMainId)
        {
            using var conn = _connectionFactory.Create();
            return await conn.ExecuteAsync(
                "ChangeCurrencyDisplayStatusNew",
                new DynamicParameters(new { @Currency_MainId = currencyMainId }),
                commandType: System.Data.CommandType.StoredProcedure);
        }

        /// <summary>
        /// Builds one DTO from a column dictionary. Where two column names are tried, the second is
        /// read only when the first yields null. The Commision property is filled from the
        /// Commission column.
        /// </summary>
        private static CurrencyDTO Map(IDictionary<string, object> d)
        {
            var dto = new CurrencyDTO
            {
                Currency_MainId       = RowAccess.GetInt(d, "Currency_MainId"),
                Currency              = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
                Currency_ar           = RowAccess.GetString(d, "Currency_ar"),
                CurrencyCode          = RowAccess.GetString(d, "CurrencyCode"),
                CountryCode           = RowAccess.GetString(d, "CountryCode"),
                ConvertedRatio        = RowAccess.GetDouble(d, "CurrencyRatio"),
                DecimalPoints         = RowAccess.GetString(d, "DecimalPoints"),
                IsActive              = RowAccess.GetInt(d, "IsActive"),
                CurrentDate           = RowAccess.GetDateTime(d, "CurrentDate"),
                UserName              = RowAccess.GetString(d, "UserName"),
                IsOnlineRate          = RowAccess.GetInt(d, "IsOnlineRate"),
                IsDisplay             = RowAccess.GetBool(d, "IsDisplay"),
                DeviationLimit        = RowAccess.GetDecimal(d, "DeviationLimit"),
                IATABranchId          = RowAccess.GetInt(d, "IATABranchId"),
                IATABranchName        = RowAccess.GetString(d, "IATABranchName") ?? RowAccess.GetString(d, "BranchName"),
                IATABranchCurrency    = RowAccess.GetString(d, "IATABranchCurrency"),
                SupplierConversionRatio = RowAccess.GetDouble(d, "SupplierConversionRatio"),
                isSupplierCurrencyRatio = RowAccess.GetBool(d, "isSupplierCurrencyRatio"),
                Commision             = RowAccess.GetDouble(d, "Commission"),
                IsPerCommission       = RowAccess.GetBool(d, "IsPerCommission"),
            };

            // Time is set only when CurrentDate is present and uses the current culture's short
            // time pattern, so its text differs between servers with different cultures.
            if (dto.CurrentDate.HasValue)
                dto.Time = dto.CurrentDate.Value.ToShortTimeString();

            // The combined label needs both parts: Currency "Euro" and CurrencyCode "EUR" give
            // "Euro - EUR". If either is null or empty, Currency_Code stays unset.
            if (!string.IsNullOrEmpty(dto.Currency) && !string.IsNullOrEmpty(dto.CurrencyCode))
                dto.Currency_Code = dto.Currency + " - " + dto.CurrencyCode;

            return dto;
        }
    }
}
