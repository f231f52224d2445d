/*
 * Reads and writes payment gateway credential records through four stored procedures, each call
 * opening its own connection from the injected factory and disposing it before returning. ListAll
 * and GetById read untyped Dapper rows and turn them into DTOs through the private Map, which
 * looks up columns by name. Save and Delete send parameters and return the row count Dapper
 * reports. Every method catches any exception, logs it with the procedure name, and returns an
 * empty list, null or 0 instead of throwing, so callers see a failure only as an empty or zero
 * result. No state is kept between calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.PaymentCredentials
{
    /// <summary>Payment credential repository — 4 stored procedures.</summary>
    public class PaymentCredentialRepository : IPaymentCredentialRepository
    {
        /// <summary>
        /// Source of a fresh connection for every call; the repository never holds one open between
        /// methods.
        /// </summary>
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<PaymentCredentialRepository> _logger;
        /// <summary>
        /// Both dependencies are stored as given with no null check; a null factory would surface
        /// only as a logged failure inside each method's try block.
        /// </summary>
        public PaymentCredentialRepository(IDbConnectionFactory cf, ILogger<PaymentCredentialRepository> logger)
        { _cf = cf; _logger = logger; }

        /// <summary>
        /// Legacy: Exec SelectallPaymentCredentialDetails
        /// </summary>
        public async Task<List<PaymentCredentialDTO>> ListAll()
        {
            try
            {
                // The using declaration disposes the connection when the method exits, which is
                // after the awaited query has completed and its rows are in hand.
                using var conn = _cf.Create();
                var rows = await conn.QueryAsync("SelectallPaymentCredentialDetails",
                    commandType: CommandType.StoredProcedure);
                // Dapper's untyped rows expose each row as a column-name-to-value dictionary,
                // which Map reads by name. The mapped list is then sorted by IDPGcred in ascending
                // order, so ids 7, 2 and 5 come back as 2, 5 and 7 whatever order the procedure
                // used, and equal ids keep their original order.
                return rows.Cast<IDictionary<string, object?>>().Select(Map).OrderBy(r => r.IDPGcred).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectallPaymentCredentialDetails failed");
                // A new empty list, never null, so callers can iterate without a check; an error
                // and a table with no rows look the same.
                return new List<PaymentCredentialDTO>();
            }
        }

        /// <summary>
        /// Legacy: Exec EditPaymentCredential @IDPGcred
        /// </summary>
        public async Task<PaymentCredentialDTO?> GetById(int idpgCred)
        {
            // Zero or negative ids return null at once, without opening a connection or logging,
            // which is the same result as a missing record.
            if (idpgCred <= 0) return null;
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@IDPGcred", idpgCred, System.Data.DbType.Int32);
                var rows = await conn.QueryAsync("EditPaymentCredential",
                    p, commandType: CommandType.StoredProcedure);
                // Only the first row is used: any further rows the procedure returns are ignored,
                // and no rows gives null.
                var row = rows.FirstOrDefault();
                // Map takes the CredentialName column when it yields a non-null value and
                // otherwise the CredName column, so either column name fills CredentialName.
                return row is null ? null : Map((IDictionary<string, object?>)row);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "EditPaymentCredential failed for IDPGcred={Id}", idpgCred);
                return null;
            }
        }

        /// <summary>
        /// Legacy: Exec SavePaymentCredentialDetails @IDPGcred, @IDPaymetGateway, ...
        ///   (23 params — URLs, CredName, AliasName, EncryptionKey, MerchantID, etc.)
        /// </summary>
        public async Task<int> Save(PaymentCredentialDTO c)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                // Unlike GetById and Delete, Save has no positive-id check, so any IDPGcred,
                // including 0, is passed straight to the procedure.
                p.Add("@IDPGcred",             c.IDPGcred,             System.Data.DbType.Int32);
                p.Add("@IDPaymetGateway",      c.IDPaymetGateway,      System.Data.DbType.Int32);
                p.Add("@CredName",             c.CredentialName,       System.Data.DbType.String);
                p.Add("@AliasName",            c.AliasName,            System.Data.DbType.String);
                p.Add("@EncryptionKey",        c.EncryptionKey,        System.Data.DbType.String);
                p.Add("@ResourcePath",         c.ResourcePath,         System.Data.DbType.String);
                p.Add("@ResourceKeyStorePath", c.ResourceKeyStorePath, System.Data.DbType.String);
                p.Add("@APIKey",               c.APIKey,               System.Data.DbType.String);
                p.Add("@APIToken",             c.APIToken,             System.Data.DbType.String);
                p.Add("@PGCurrency",           c.PGCurrency,           System.Data.DbType.String);
                p.Add("@PGLocation",           c.PGLocation,           System.Data.DbType.String);
                p.Add("@MerchantID",           c.MerchantID,           System.Data.DbType.String);
                p.Add("@PGEndPoint",           c.PGEndPoint,           System.Data.DbType.String);
                p.Add("@ReturnURL",            c.ReturnURL,            System.Data.DbType.String);
                p.Add("@SuccessURL",           c.SuccessURL,           System.Data.DbType.String);
                p.Add("@ErrorURL",             c.ErrorURL,             System.Data.DbType.String);
                p.Add("@HookUrl",              c.HookUrl,              System.Data.DbType.String);
                p.Add("@PGVersion",            c.PGVersion,            System.Data.DbType.String);
                p.Add("@IsActive",             c.IsActive,             System.Data.DbType.Boolean);
                // CreatedBy and ModifiedBy are sent as Int64 while the two ids above are sent as
                // Int32, matching the GetLong and GetInt reads in Map.
                p.Add("@CreatedBy",            c.CreatedBy,            System.Data.DbType.Int64);
                p.Add("@ModifiedBy",           c.ModifiedBy,           System.Data.DbType.Int64);
                p.Add("@AgencyTopupURL",       c.AgencyTopupURL,       System.Data.DbType.String);
                // A null LimitAmount is sent as 0, so the procedure always receives a number here,
                // even though Map reads this column back as nullable.
                p.Add("@LimitAmount",          c.LimitAmount ?? 0m,    System.Data.DbType.Decimal);
                // Returns the row count Dapper's ExecuteAsync reports for the procedure call.
                return await conn.ExecuteAsync("SavePaymentCredentialDetails",
                    p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                // Returns 0 on any failure, which a caller cannot tell apart from a save that
                // affected no rows.
                _logger.LogWarning(ex, "SavePaymentCredentialDetails failed for IDPGcred={Id}", c.IDPGcred);
                return 0;
            }
        }

        /// <summary>
        /// Legacy: Exec DeletePaymentCredential @IDPGcred
        /// </summary>
        public async Task<int> Delete(int idpgCred)
        {
            // Non-positive ids return 0 without touching the database, the same value as a failed
            // delete or one that removed nothing.
            if (idpgCred <= 0) return 0;
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@IDPGcred", idpgCred, System.Data.DbType.Int32);
                return await conn.ExecuteAsync("DeletePaymentCredential",
                    p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "DeletePaymentCredential failed for IDPGcred={Id}", idpgCred);
                return 0;
            }
        }

        // ── mapper ──
        private static PaymentCredentialDTO Map(IDictionary<string, object?> d) => new()
        {
            IDPGcred             = RowAccess.GetInt(d, "IDPGcred"),
            IDPaymetGateway      = RowAccess.GetInt(d, "IDPaymetGateway"),
            CredentialName       = RowAccess.GetString(d, "CredentialName") ?? RowAccess.GetString(d, "CredName"),
            AliasName            = RowAccess.GetString(d, "AliasName"),
            EncryptionKey        = RowAccess.GetString(d, "EncryptionKey"),
            ResourcePath         = RowAccess.GetString(d, "ResourcePath"),
            ResourceKeyStorePath = RowAccess.GetString(d, "ResourceKeyStorePath"),
            APIKey               = RowAccess.GetString(d, "APIKey"),
            APIToken             = RowAccess.GetString(d, "APIToken"),
            PGCurrency           = RowAccess.GetString(d, "PGCurrency"),
            PGLocation           = RowAccess.GetString(d, "PGLocation"),
            MerchantID           = RowAccess.GetString(d, "MerchantID"),
            PGEndPoint           = RowAccess.GetString(d, "PGEndPoint"),
            ReturnURL            = RowAccess.GetString(d, "ReturnURL"),
            SuccessURL           = RowAccess.GetString(d, "SuccessURL"),
            ErrorURL             = RowAccess.GetString(d, "ErrorURL"),
            HookUrl              = RowAccess.GetString(d, "HookUrl"),
            PGVersion            = RowAccess.GetString(d, "PGVersion"),
            IsActive             = RowAccess.GetBool(d, "IsActive"),
            AgencyTopupURL       = RowAccess.GetString(d, "AgencyTopupURL"),
            LimitAmount          = RowAccess.GetDecimalOrNull(d, "LimitAmount"),
            CreatedBy            = RowAccess.GetLong(d, "CreatedBy"),
            ModifiedBy           = RowAccess.GetLong(d, "ModifiedBy"),
        };
    }
}
