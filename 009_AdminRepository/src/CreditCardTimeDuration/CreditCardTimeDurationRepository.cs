/*
 * Reads payment gateway options and the credit card validity settings for each gateway, and
 * updates the validity time, note, active flag and non-refundable hotel flag. All of this goes
 * through stored procedures, with a fresh connection for each call. Every method catches any
 * exception, logs it as a warning naming the procedure, and returns a neutral value: an empty
 * list, null or 0. Callers therefore see a failed call the same way as no matching rows or no rows
 * changed. Both readers of duration items share Map, while the gateway option list builds its DTOs
 * inline.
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

namespace Admin.Repository.CreditCardTimeDuration
{
    public class CreditCardTimeDurationRepository : ICreditCardTimeDurationRepository
    {
        private readonly IDbConnectionFactory _cf;
        /// <summary>
        /// Receives the warnings written when a procedure call fails; nothing else is logged.
        /// </summary>
        private readonly ILogger<CreditCardTimeDurationRepository> _logger;

        public CreditCardTimeDurationRepository(IDbConnectionFactory cf, ILogger<CreditCardTimeDurationRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        public async Task<List<CreditCardDurationOptionDTO>> GetPaymentGatewayOptions()
        {
            try
            {
                using var conn = _cf.Create();
                var rows = await conn.QueryAsync(
                    "SelectPaymentGatewaysForCreditDuration",
                    commandType: CommandType.StoredProcedure);
                // The gateway id is read from PaymentGatewayId first. When that gives 0, the
                // PaymentGetewayId column is read instead, so a gateway whose id really is 0 under
                // the first name falls through to the second.
                return rows.Cast<IDictionary<string, object>>()
                    .Select(d => new CreditCardDurationOptionDTO
                    {
                        PaymentGetewayId = RowAccess.GetInt(d, "PaymentGatewayId") != 0
                            ? RowAccess.GetInt(d, "PaymentGatewayId")
                            : RowAccess.GetInt(d, "PaymentGetewayId"),
                        DisplayName = RowAccess.GetString(d, "DisplayName")
                    })
                    .ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectPaymentGatewaysForCreditDuration failed");
                return new List<CreditCardDurationOptionDTO>();
            }
        }

        /// <summary>
        /// flag is passed unchanged to the procedure, which decides what it filters on; an empty
        /// result or any failure gives an empty list.
        /// </summary>
        public async Task<List<CreditCardDurationItemDTO>> List(int flag)
        {
            try
            {
                using var conn = _cf.Create();
                var rows = await conn.QueryAsync(
                    "SelectActiveCreditCardDuration",
                    new DynamicParameters(new { @flag = flag }),
                    commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectActiveCreditCardDuration failed for flag={Flag}", flag);
                return new List<CreditCardDurationItemDTO>();
            }
        }

        public async Task<CreditCardDurationItemDTO?> GetById(int paymentGatewayId)
        {
            try
            {
                using var conn = _cf.Create();
                // Only the first returned row is mapped; no row, or a failed query, gives null.
                var row = (await conn.QueryAsync(
                    "SelectCreditCardDurationByID",
                    new DynamicParameters(new { @PaymentGetewayId = paymentGatewayId }),
                    commandType: CommandType.StoredProcedure))
                    .FirstOrDefault();
                return row is null ? null : Map((IDictionary<string, object>)row);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectCreditCardDurationByID failed for PG={PG}", paymentGatewayId);
                return null;
            }
        }

        /// <summary>
        /// The same editedPaymentGatewayId is sent as the flight edit parameter, and a null note is
        /// sent as an empty string. The result is the affected-row count reported by ExecuteAsync,
        /// or 0 when the call throws.
        /// </summary>
        public async Task<int> UpdateDuration(int paymentGatewayId, double time, string note, bool active, int editedPaymentGatewayId)
        {
            try
            {
                using var conn = _cf.Create();
                var parameters = new DynamicParameters();
                parameters.Add("@PaymentGetewayId", paymentGatewayId);
                parameters.Add("@Time", time);
                parameters.Add("@Note", note ?? string.Empty);
                parameters.Add("@Active", active);
                parameters.Add("@EditedPaymentGetewayIdFlight", editedPaymentGatewayId);

                return await conn.ExecuteAsync(
                    "UpdateCrediCardDuration",
                    parameters,
                    commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "UpdateCrediCardDuration failed for PG={PG}", paymentGatewayId);
                return 0;
            }
        }

        /// <summary>
        /// Changes only the non-refundable hotel flag, passing editedPaymentGatewayId as the hotel
        /// edit parameter. Like UpdateDuration it returns 0 after a failure, so 0 cannot
        /// distinguish a failed call from one that changed nothing.
        /// </summary>
        public async Task<int> UpdateNonRefundableHotel(int paymentGatewayId, bool nonRefundableHotel, int editedPaymentGatewayId)
        {
            try
            {
                using var conn = _cf.Create();
                var parameters = new DynamicParameters();
                parameters.Add("@PaymentGetewayId", paymentGatewayId);
                parameters.Add("@NonRefundableHotel", nonRefundableHotel);
                parameters.Add("@EditedPaymentGetewayIdHotel", editedPaymentGatewayId);

                return await conn.ExecuteAsync(
                    "UpdateCrediCardForNonRefundableHotel",
                    parameters,
                    commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "UpdateCrediCardForNonRefundableHotel failed for PG={PG}", paymentGatewayId);
                return 0;
            }
        }

        /// <summary>
        /// Unlike the option list, this reads the gateway id only from the PaymentGetewayId column.
        /// Active and NonRefundableHotel are read with GetBoolOr, with false passed as the default.
        /// </summary>
        private static CreditCardDurationItemDTO Map(IDictionary<string, object> d) => new()
        {
            PaymentGetewayId    = RowAccess.GetInt(d, "PaymentGetewayId"),
            DisplayName         = RowAccess.GetString(d, "DisplayName"),
            Time                = RowAccess.GetDouble(d, "Time"),
            Note                = RowAccess.GetString(d, "Note"),
            Active              = RowAccess.GetBoolOr(d, "Active", false),
            NonRefundableHotel  = RowAccess.GetBoolOr(d, "NonRefundableHotel", false),
        };
    }
}
