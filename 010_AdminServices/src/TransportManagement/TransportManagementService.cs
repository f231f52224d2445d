/*
 * Validates and saves transport contracts, lists, fetches, toggles and deletes them, and gathers
 * the lookup data a contract form needs. Every method forwards to a repository and turns any
 * exception into a logged error plus a neutral result: an empty list, null, false or a failed save
 * result. Because of this, a caller gets the same value for a failure as for a query that found
 * nothing, and only the log tells them apart. Save runs every field check before it calls the
 * repository, then maps the returned id onto a result object. GetBootstrapLookups fills one DTO
 * from four repositories, each in its own try block.
 */
using Admin.DTO;
using Admin.Repository.IATABranch;
using Admin.Repository.InventorySupplier;
using Admin.Repository.Lookup;
using Admin.Repository.TransportManagement;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.TransportManagement
{
    public class TransportManagementService : ITransportManagementService
    {
        private readonly ITransportManagementRepository _repo;
        private readonly ILookupRepository _lookupRepo;
        private readonly IIATABranchRepository _branchRepo;
        private readonly IInventorySupplierRepository _supplierRepo;
        private readonly ILogger<TransportManagementService> _logger;

        public TransportManagementService(
            ITransportManagementRepository transportManagementRepository,
            ILookupRepository lookupRepository,
            IIATABranchRepository iataBranchRepository,
            IInventorySupplierRepository inventorySupplierRepository,
            ILogger<TransportManagementService> logger)
        {
            _repo = transportManagementRepository;
            _lookupRepo = lookupRepository;
            _branchRepo = iataBranchRepository;
            _supplierRepo = inventorySupplierRepository;
            _logger = logger;
        }

        /// <summary>
        /// An exception from the repository is logged and replaced by an empty list, so a failed
        /// query looks the same as a filter that matched no contracts.
        /// </summary>
        public async Task<List<TransportManagementDTO>> GetList(TransportManagementFilter filter)
        {
            try
            {
                return await _repo.GetList(filter);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Transport list failed");
                return new List<TransportManagementDTO>();
            }
        }

        /// <summary>
        /// On an exception this returns null, the same value a caller would treat as not found.
        /// </summary>
        public async Task<TransportManagementDTO?> GetById(long id)
        {
            try
            {
                return await _repo.GetById(id);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "GetById failed for {Id}", id);
                return null;
            }
        }

        /// <summary>
        /// The checks run in order and the first failure returns at once, so a request with an
        /// empty contract name and a zero transport type reports only "Contract name is required".
        /// The repository is called only after every check passes.
        /// </summary>
        public async Task<TransportManagementSaveResult> Save(SaveTransportManagementRequest req, int currentUserId)
        {
            if (string.IsNullOrWhiteSpace(req.TransportContractName)) return Fail("Contract name is required");
            if (string.IsNullOrWhiteSpace(req.TransportName)) return Fail("Transport name is required");
            if (req.TransportTypeId <= 0) return Fail("Transport type is required");
            if (req.InventorySupplierId <= 0) return Fail("Supplier is required");
            if (string.IsNullOrWhiteSpace(req.TransportCompany)) return Fail("Transport company is required");
            if (string.IsNullOrWhiteSpace(req.TransportCurrency)) return Fail("Currency is required");
            if (req.IATABranchId <= 0) return Fail("Branch is required");
            // Each date must differ from its type's default value. Equal From and To dates pass
            // the next check, because it rejects only a From date later than the To date.
            if (req.TransportFromDate == default || req.TransportToDate == default) return Fail("Valid From/To dates are required");
            if (req.TransportFromDate > req.TransportToDate) return Fail("From date must be before To date");

            // A zero id marks a new contract, which is always created active whatever the request
            // carried; an update keeps the IsActive the caller sent.
            if (req.TransportMasterId == 0) req.IsActive = true;

            try
            {
                // The return value carries both the outcome and the id: -2 is reported as a
                // duplicate name, any other value of zero or below as a plain failure, and a
                // positive value becomes TransportMasterId. The -2 test has to come before the
                // general check, or the duplicate case would fall into "Save failed".
                long newId = await _repo.Save(req);
                if (newId == -2) return Fail("Duplicate contract name");
                if (newId <= 0) return Fail("Save failed");
                // The message follows the id sent in, not the id returned: a request id of 0 gives
                // "Saved", and a positive one gives "Updated".
                return new TransportManagementSaveResult
                {
                    Success = true,
                    TransportMasterId = newId,
                    Message = req.TransportMasterId > 0 ? "Updated" : "Saved"
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save transport failed");
                return Fail("Error occurred while saving");
            }
        }

        /// <summary>
        /// Toggle and Delete share the repository's Delete and differ only in the boolean they
        /// pass. Each counts as done only when that call returns a value above zero, and an
        /// exception gives false.
        /// </summary>
        public async Task<bool> Toggle(long id)
        {
            try { return await _repo.Delete(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle failed for {Id}", id); return false; }
        }

        public async Task<bool> Delete(long id)
        {
            try { return await _repo.Delete(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete failed for {Id}", id); return false; }
        }

        /// <summary>
        /// A null branch id is stored as 0 in CurrentUserIATABranchId.
        /// </summary>
        public async Task<TransportManagementLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin)
        {
            var dto = new TransportManagementLookupsDTO { CurrentUserIATABranchId = userIataBranchId ?? 0 };

            // branches
            try
            {
                // A super admin gets every branch from GetByCompanyId(-1), sorted by name. Other
                // users get only their own branch, and a user whose branch id is null, zero or
                // negative gets an empty branch list.
                if (isSuperAdmin)
                {
                    var branches = await _branchRepo.GetByCompanyId(-1);
                    dto.Branches = branches
                        .Select(b => new BranchDTO { IATABranchId = b.IATABranchId, BranchName = b.BranchName, CompanyId = b.CompanyId })
                        .OrderBy(b => b.BranchName)
                        .ToList();
                }
                else if (userIataBranchId.HasValue && userIataBranchId.Value > 0)
                {
                    var b = await _branchRepo.GetIATAbranchesWithID(userIataBranchId.Value);
                    // A null branch result adds nothing and raises no error.
                    if (b != null)
                        dto.Branches.Add(new BranchDTO { IATABranchId = b.IATABranchId, BranchName = b.BranchName, CompanyId = b.CompanyId });
                }
            }
            catch (Exception ex) { _logger.LogError(ex, "Branches lookup failed"); }

            // Each lookup has its own try block, so a failure is logged and leaves that property
            // as the DTO built it, while the other lookups still load.
            try { dto.TransportTypes = await _supplierRepo.GetTransportTypes(); }
            catch (Exception ex) { _logger.LogError(ex, "Transport types lookup failed"); }

            try { dto.TransportCompanies = await _repo.GetTransportCompanies(); }
            catch (Exception ex) { _logger.LogError(ex, "Transport companies lookup failed"); }

            try { dto.Currencies = await _lookupRepo.GetCurrencies(); }
            catch (Exception ex) { _logger.LogError(ex, "Currencies lookup failed"); }

            // Package types come from this fixed list in code, not from storage.
            dto.PackageTypes = new List<PackageTypeOption>
            {
                new() { Value = 1, Name = "Conference" },
                new() { Value = 2, Name = "Tour" },
                new() { Value = 3, Name = "Hajj" },
            };

            return dto;
        }

        /// <summary>
        /// Only active suppliers are returned, filtered by the transport type id, which is passed
        /// as text in ProductsList. Each row is cut down to its id and company name, and an
        /// exception yields an empty list.
        /// </summary>
        public async Task<List<SupplierOptionDTO>> GetSuppliersForType(int transportTypeId)
        {
            try
            {
                var filter = new InventorySupplierFilter { ProductsList = transportTypeId.ToString(), OnlyActive = true };
                var rows = await _supplierRepo.GetList(filter, -1);
                return rows.Select(s => new SupplierOptionDTO
                {
                    SupplierManagementId = s.SupplierManagementId,
                    SupplierCompanyName = s.SupplierCompanyName
                }).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Suppliers lookup failed for {Id}", transportTypeId);
                return new List<SupplierOptionDTO>();
            }
        }

        /// <summary>
        /// Builds every failed save result; it sets no TransportMasterId.
        /// </summary>
        private static TransportManagementSaveResult Fail(string msg) =>
            new() { Success = false, Message = msg };
    }
}
