/*
 * Reads and writes hand-to-hand fee rows through five stored procedures. Each call opens its own
 * connection from the injected factory and disposes it when the method returns. Reads treat
 * Dapper's dynamic rows as dictionaries and map their columns into HandToHandFeeItemDTO objects
 * through RowAccess helpers. Writes return the affected-row count that Dapper reports. Nothing is
 * shared between calls except the factory and logger, so the methods can run in any order. Every
 * method catches all exceptions, logs a warning and returns an empty list, null or 0 instead of
 * throwing.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Admin.Repository.HandToHandFees
{
    /// <summary>
    /// Hand-to-hand card-fees CRUD backed by stored procedures. Numeric input
    /// flows through <c>@Charge</c> / <c>@Chargeid</c> / <c>@IsActive</c>
    /// parameters.
    /// </summary>
    public class HandToHandFeesRepository : IHandToHandFeesRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<HandToHandFeesRepository> _logger;

        public HandToHandFeesRepository(IDbConnectionFactory cf, ILogger<HandToHandFeesRepository> logger)
        { _cf = cf; _logger = logger; }

        public async Task<List<HandToHandFeeItemDTO>> List()
        {
            try
            {
                using var conn = _cf.Create();
                var rows = await conn.QueryAsync("GetAllHandToHandData",
                    commandType: CommandType.StoredProcedure);
                // Each column is read under one casing first, and under a second casing only if
                // that read gives 0. A row whose ChargeId reads as 0 is read again from Chargeid.
                // A real charge of 0 likewise falls through to the charge key. Active becomes
                // false when RowAccess cannot supply it.
                return rows.Cast<IDictionary<string, object>>().Select(d => new HandToHandFeeItemDTO
                {
                    ChargeId    = RowAccess.GetInt(d, "ChargeId") != 0 ? RowAccess.GetInt(d, "ChargeId") : RowAccess.GetInt(d, "Chargeid"),
                    Charge      = RowAccess.GetDouble(d, "Charge") != 0 ? RowAccess.GetDouble(d, "Charge") : RowAccess.GetDouble(d, "charge"),
                    Active      = RowAccess.GetBoolOr(d, "Active", false),
                    CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
                }).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetAllHandToHandData failed");
                // An empty list is returned both on failure and when the procedure returns no
                // rows, so callers cannot tell the two apart.
                return new List<HandToHandFeeItemDTO>();
            }
        }

        public async Task<HandToHandFeeItemDTO?> GetById(int chargeId)
        {
            try
            {
                using var conn = _cf.Create();
                var rows = await conn.QueryAsync("SelectHandToHandChargeById",
                    new { ChargeId = chargeId }, commandType: CommandType.StoredProcedure);
                // ChargeId is copied from the argument rather than read from the row, and
                // CreatedDate is left at its default. FirstOrDefault yields null when no row comes
                // back, the same result as a failure.
                return rows.Cast<IDictionary<string, object>>()
                           .Select(d => new HandToHandFeeItemDTO
                           {
                               ChargeId = chargeId,
                               Charge   = RowAccess.GetDouble(d, "Charge") != 0 ? RowAccess.GetDouble(d, "Charge") : RowAccess.GetDouble(d, "charge"),
                               Active   = RowAccess.GetBoolOr(d, "Active", false),
                           })
                           .FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectHandToHandChargeById failed for Id={Id}", chargeId);
                return null;
            }
        }

        public async Task<int> Insert(double charge)
        {
            try
            {
                using var conn = _cf.Create();
                // The double is cast to decimal before sending, so 12.5 becomes 12.5m. NaN or
                // infinity makes the cast throw OverflowException, which the catch below turns
                // into 0. paramGetDate carries the local clock time of the machine running this
                // code.
                return await conn.ExecuteAsync("InsertHandToHandData", new
                {
                    Charge        = (decimal)charge,
                    paramGetDate  = DateTime.Now,
                }, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "InsertHandToHandData failed");
                return 0;
            }
        }

        public async Task<int> Update(int chargeId, double charge)
        {
            try
            {
                using var conn = _cf.Create();
                // The id goes out under the parameter name Chargeid, unlike the ChargeId used by
                // the other procedures.
                return await conn.ExecuteAsync("UpdateHandToHandData", new
                {
                    Charge    = (decimal)charge,
                    Chargeid  = chargeId,
                }, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "UpdateHandToHandData failed for Id={Id}", chargeId);
                return 0;
            }
        }

        public async Task<int> ToggleActive(int chargeId, bool isActive)
        {
            try
            {
                using var conn = _cf.Create();
                // Returns the count Dapper reports, so 0 means either no matching row or a caught
                // failure.
                return await conn.ExecuteAsync("UpdateDisabledHandtoHandData", new
                {
                    ChargeId = chargeId,
                    IsActive = isActive,
                }, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "UpdateDisabledHandtoHandData failed for Id={Id}", chargeId);
                return 0;
            }
        }
    }
}
