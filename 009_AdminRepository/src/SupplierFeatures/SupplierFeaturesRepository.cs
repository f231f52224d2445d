/*
 * Reads and saves which features each flight supplier supports, using two stored procedures.
 * GetList sends a feature id and maps every returned row to an item object, where each flag
 * records one supported feature, and GetById takes the first of those rows. Save sends the whole
 * set of flags in one call. Each call opens and disposes its own connection, and any exception is
 * logged as a warning and comes back as an empty list, null or zero.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.SupplierFeatures
{
    public class SupplierFeaturesRepository : ISupplierFeaturesRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<SupplierFeaturesRepository> _logger;

        public SupplierFeaturesRepository(IDbConnectionFactory cf,
            ILogger<SupplierFeaturesRepository> logger)
        {
            _cf = cf; _logger = logger;
        }

        /// <summary>
        /// The procedure alone decides which rows match the given id, and a failure and a miss both
        /// return an empty list.
        /// </summary>
        public async Task<List<SupplierFeaturesItemDTO>> GetList(int supplierFeatureId)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@SupplierFeatureID", supplierFeatureId, DbType.Int32);

                var rows = await conn.QueryAsync<dynamic>(
                    "GetSupplierFeatures", p,
                    commandType: CommandType.StoredProcedure);

                return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetSupplierFeatures failed for Id={Id}", supplierFeatureId);
                return new();
            }
        }

        /// <summary>
        /// Null when the list is empty, whether nothing matched or the query failed.
        /// </summary>
        public async Task<SupplierFeaturesItemDTO?> GetById(int supplierFeatureId) =>
            (await GetList(supplierFeatureId)).FirstOrDefault();

        /// <summary>
        /// The request sends no feature id to the procedure, only the transaction type, the API id
        /// and nine flags.
        /// </summary>
        public async Task<int> Save(SupplierFeaturesSaveRequest req)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@TransactionTypeId", req.TransactionTypeId, DbType.Int32);
                p.Add("@APIId",             req.APIId,             DbType.Int32);
                p.Add("@SearchTicket",      req.SearchTicket,      DbType.Boolean);
                p.Add("@SupplierSync",      req.SupplierSync,      DbType.Boolean);
                p.Add("@SupplierVoid",      req.SupplierVoid,      DbType.Boolean);
                p.Add("@SupplierCancel",    req.SupplierCancel,    DbType.Boolean);
                p.Add("@Brandedfare",       req.Brandedfare,       DbType.Boolean);
                p.Add("@Farerule",          req.Farerule,          DbType.Boolean);
                p.Add("@PaidBaggage",       req.PaidBaggage,       DbType.Boolean);
                p.Add("@PaidMeal",          req.PaidMeal,          DbType.Boolean);
                p.Add("@PaidSeat",          req.PaidSeat,          DbType.Boolean);

                // Returns the affected-row count reported by the server, not an id, so zero means
                // either no change was reported or the call failed.
                return await conn.ExecuteAsync(
                    "SaveSupplierFeatureConfiguration", p,
                    commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                // The log line carries no id, since none is sent to the procedure.
                _logger.LogWarning(ex, "SaveSupplierFeatureConfiguration failed");
                return 0;
            }
        }

        /// <summary>
        /// Maps each column by name, using the same names as the save parameters, so a saved row
        /// reads back into the same properties.
        /// </summary>
        private static SupplierFeaturesItemDTO Map(IDictionary<string, object> d) => new()
        {
            SupplierFeatureID = RowAccess.GetInt(d,    "SupplierFeatureID"),
            TransactionTypeId = RowAccess.GetInt(d,    "TransactionTypeId"),
            TransactionType   = RowAccess.GetString(d, "TransactionType"),
            APIId             = RowAccess.GetInt(d,    "APIId"),
            APIName           = RowAccess.GetString(d, "APIName"),
            SearchTicket      = RowAccess.GetBool(d,   "SearchTicket"),
            SupplierSync      = RowAccess.GetBool(d,   "SupplierSync"),
            SupplierVoid      = RowAccess.GetBool(d,   "SupplierVoid"),
            SupplierCancel    = RowAccess.GetBool(d,   "SupplierCancel"),
            Brandedfare       = RowAccess.GetBool(d,   "Brandedfare"),
            Farerule          = RowAccess.GetBool(d,   "Farerule"),
            PaidBaggage       = RowAccess.GetBool(d,   "PaidBaggage"),
            PaidMeal          = RowAccess.GetBool(d,   "PaidMeal"),
            PaidSeat          = RowAccess.GetBool(d,   "PaidSeat"),
        };
    }
}
