/*
 * Validates and stores queue routing rules for flight bookings, keyed by origin and destination
 * airports, suppliers, trip types, branch and agency. Save replaces ticked All lists with fixed
 * marker strings, tidies the comma lists and builds a trip-type list. It then inserts when the
 * rule id is not positive and updates otherwise. List, lookup, delete and toggle go straight to
 * the repository, after rejecting non-positive ids.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.QCCManagement;

namespace Admin.Services.QCCManagement
{
    public class QCCManagementService : IQCCManagementService
    {
        private readonly IQCCManagementRepository _repository;

        /// <summary>
        /// These marker strings are stored in place of an airport or supplier list when the
        /// matching All box is ticked.
        /// </summary>
        private const string AllAirport = "All Airport";
        private const string AllSupplier = "All Supplier";

        public QCCManagementService(IQCCManagementRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<QCCManagementItemDTO>> List()
            => await _repository.ListAll();

        /// <summary>
        /// A non-positive id returns null without touching the repository.
        /// </summary>
        public async Task<QCCManagementItemDTO?> GetById(int qctId)
            => qctId > 0 ? await _repository.GetById(qctId) : null;

        public async Task<bool> Save(QCCManagementSaveRequest req, long currentUserId)
        {
            if (req == null) return false;
            // A selection is only required where "All" is not ticked.
            if (!req.OriginAll && string.IsNullOrWhiteSpace(req.LstOriginCity)) return false;
            if (!req.DestinationAll && string.IsNullOrWhiteSpace(req.LstDestinationCity)) return false;
            if (!req.SupplierAll && string.IsNullOrWhiteSpace(req.SupplierCode)) return false;
            // Every check must pass before the record is built; any failure returns false with no
            // reason given.
            if (req.IataBranchId <= 0 || req.AgencyId <= 0) return false;
            if (!req.ValidFrom.HasValue || !req.ValidTo.HasValue) return false;
            if (string.IsNullOrWhiteSpace(req.PCC) || string.IsNullOrWhiteSpace(req.Queueidentifier)) return false;

            // An empty trip-type list means All is off and no type is ticked, so the save is
            // rejected.
            string typeCsv = BuildTypeCsv(req);
            if (string.IsNullOrEmpty(typeCsv)) return false;

            var dto = new QCCManagementItemDTO
            {
                QCTId = req.QCTId,
                LstOriginCity = req.OriginAll ? AllAirport : NormaliseCsv(req.LstOriginCity),
                LstDestinationCity = req.DestinationAll ? AllAirport : NormaliseCsv(req.LstDestinationCity),
                SupplierCode = req.SupplierAll ? AllSupplier : NormaliseCsv(req.SupplierCode),
                ValidFrom = req.ValidFrom,
                ValidTo = req.ValidTo,
                PCC = req.PCC,
                Queueidentifier = req.Queueidentifier,
                Type = typeCsv,
                IataBranchId = req.IataBranchId,
                AgencyId = req.AgencyId,
                ApiId = req.ApiId,
                HapId = req.HapId
            };

            if (req.QCTId <= 0)
            {
                var newId = await _repository.Insert(dto);
                return newId > 0;
            }
            var rows = await _repository.Update(dto);
            // An update counts as successful even when it reports 0 rows, while an insert needs a
            // positive new id.
            return rows >= 0;
        }

        public async Task<bool> Delete(int qctId, long currentUserId)
        {
            if (qctId <= 0) return false;
            return await _repository.Delete(qctId);
        }

        public async Task<bool> Toggle(int qctId, long currentUserId)
        {
            if (qctId <= 0) return false;
            return await _repository.Toggle(qctId);
        }

        private static string BuildTypeCsv(QCCManagementSaveRequest req)
        {
            // All overrides the single flags. Otherwise the ticked types join in fixed order, so
            // OneWay plus MultiCity gives "OneWay,MultiCity".
            if (req.All) return "All";
            var tokens = new List<string>(3);
            if (req.Oneway) tokens.Add("OneWay");
            if (req.RoundTrip) tokens.Add("RoundTrip");
            if (req.MultiCity) tokens.Add("MultiCity");
            return string.Join(",", tokens);
        }

        private static string NormaliseCsv(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw)) return string.Empty;
            // Drops blank entries and surrounding spaces, so " DXB, ,JED " becomes "DXB,JED".
            return string.Join(",", raw.Split(',', System.StringSplitOptions.RemoveEmptyEntries)
                                       .Select(s => s.Trim())
                                       .Where(s => s.Length > 0));
        }
    }
}
