/*
 * Backs the destination markup admin screen. It lists markup rows with branch scoping and column
 * filters, loads one markup, saves a markup together with its criteria links, toggles it or
 * soft-deletes it, and supplies the page's dropdown data. Both listing and saving replace the
 * caller's branch with the session branch for restricted users before calling the repository.
 * Separate lookup methods return criteria by property, branches by company, agencies by branch and
 * APIs by transaction type. Each method logs its own exceptions and falls back to an empty list,
 * null, false or a failed MarkupSaveResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.DestinationMarkup;
using Admin.Repository.IATABranch;
using Admin.Repository.Lookup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.DestinationMarkup
{
    public class DestinationMarkupService : IDestinationMarkupService
    {
        private readonly IDestinationMarkupRepository _repo;
        private readonly ILookupRepository            _lookupRepo;
        private readonly IIATABranchRepository        _branchRepo;
        private readonly ILogger<DestinationMarkupService> _logger;

        public DestinationMarkupService(
            IDestinationMarkupRepository destinationMarkupRepository,
            ILookupRepository lookupRepository,
            IIATABranchRepository iataBranchRepository,
            ILogger<DestinationMarkupService> logger)
        {
            _repo       = destinationMarkupRepository;
            _lookupRepo = lookupRepository;
            _branchRepo = iataBranchRepository;
            _logger     = logger;
        }

        public async Task<List<DestinationMarkupListRow>> GetList(
            int mode,
            int iataBranchId,
            int agencyId,
            int apiId,
            int transactionTypeId,
            string filterName,
            int? userIataBranchId,
            bool isTravelAgent,
            string currencyFilter = null,
            IReadOnlyList<int> agencyFilter = null)
        {
            try
            {
                // Travel agents are scoped to their own branch.
                if (isTravelAgent && userIataBranchId.HasValue && userIataBranchId.Value > 0)
                {
                    // The agent's branch replaces the iataBranchId argument entirely, so any
                    // branch the agent chose has no effect.
                    iataBranchId = userIataBranchId.Value;
                }

                // The repository takes agencyId before iataBranchId, which is the reverse of this
                // method's parameter order. Swapping them would filter on the wrong column.
                var rows = await _repo.GetList(mode, agencyId, iataBranchId, apiId, transactionTypeId, filterName);

                // Column filters are applied here on the full result set.
                if (!string.IsNullOrWhiteSpace(currencyFilter))
                {
                    // The currency match is ordinal and case-insensitive, so "usd" keeps rows
                    // coded USD. Rows with a null currency code are dropped.
                    rows = rows
                        .Where(r => string.Equals(r.CurrencyCode, currencyFilter,
                                                  System.StringComparison.OrdinalIgnoreCase))
                        .ToList();
                }
                if (agencyFilter != null && agencyFilter.Count > 0)
                {
                    // The HashSet gives constant-time membership checks and collapses duplicate
                    // ids. Rows with AgencyId 0 always pass this filter, so a filter of 5 and 7
                    // keeps the rows for agencies 0, 5 and 7.
                    var allowed = new System.Collections.Generic.HashSet<int>(agencyFilter);
                    rows = rows
                        .Where(r => r.AgencyId == 0 || allowed.Contains(r.AgencyId))
                        .ToList();
                }
                return rows;
            }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "Destination markup list failed");
                return new List<DestinationMarkupListRow>();
            }
        }

        /// <summary>
        /// Returns null after logging when the repository throws.
        /// </summary>
        public async Task<DestinationMarkupDetail> GetById(int discountId)
        {
            try
            {
                return await _repo.GetById(discountId);
            }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "GetById failed for {Id}", discountId);
                return null;
            }
        }

        /// <summary>
        /// Validation checks the name, then the property (TransactionTypeId), then the API, then
        /// the branch. It runs outside the try block, so these rejections return without logging.
        /// </summary>
        public async Task<MarkupSaveResult> Save(SaveDestinationMarkupRequest req, string userName, int? userIataBranchId, bool isSuperAdmin, bool nameOptional = false)
        {
            // `nameOptional` lets callers save rows without a Name.

            if (!nameOptional && string.IsNullOrWhiteSpace(req.Name))
                return new MarkupSaveResult { Success = false, Message = "Name is required" };
            if (req.TransactionTypeId <= 0)
                return new MarkupSaveResult { Success = false, Message = "Property is required" };
            if (req.APIId <= 0)
                return new MarkupSaveResult { Success = false, Message = "API is required" };

            // Force-override branch for non-superadmin users so a request
            // body posted by hand can't escape their tenancy boundary.
            if (!isSuperAdmin && userIataBranchId.HasValue && userIataBranchId.Value > 0)
                req.IATABranchId = userIataBranchId.Value;
            // This check comes after the override, so it fails only for super admins who chose no
            // branch and for users without a positive session branch.
            if (req.IATABranchId <= 0)
                return new MarkupSaveResult { Success = false, Message = "Branch is required" };

            try
            {
                // The repository returns the discount id of the saved row, which is the key for
                // the criteria below. An id of zero or less means nothing was written.
                var id = await _repo.Save(req, userName);
                if (id <= 0)
                    return new MarkupSaveResult { Success = false, Message = "Save failed" };

                // Replace the criteria rows for this discount id. An empty
                // list clears the criteria.
                try
                {
                    // Criteria are written only after the parent row exists, because they are
                    // keyed by its id.
                    await _repo.SaveCriteriaRelations(id, req.CriteriaIds ?? new System.Collections.Generic.List<int>());
                }
                catch (System.Exception exCrit)
                {
                    _logger.LogError(
                        exCrit,
                        "Saving criteria for {Id} failed", id);
                    // Intentionally DO NOT return false — the parent row
                    // is already saved.
                }

                // Success is reported even when the criteria step failed, so a true result does
                // not prove the criteria were stored. DiscountId on the request, not the returned
                // id, chooses between the update message and the save message.
                return new MarkupSaveResult
                {
                    Success    = true,
                    DiscountId = id,
                    Message    = req.DiscountId > 0 ? "Updated successfully" : "Saved successfully"
                };
            }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "Save destination markup failed");
                return new MarkupSaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> ToggleActive(int discountId)
        {
            try { return await _repo.ToggleActive(discountId) > 0; }
            catch (System.Exception ex) { _logger.LogError(ex, "Toggle failed for {Id}", discountId); return false; }
        }

        public async Task<bool> Delete(int discountId)
        {
            // Delete goes through SoftDelete. The result is true when at least one row was
            // affected.
            try { return await _repo.SoftDelete(discountId) > 0; }
            catch (System.Exception ex) { _logger.LogError(ex, "Delete failed for {Id}", discountId); return false; }
        }

        /// <summary>
        /// Each lookup group has its own try block, so one failing query leaves only its property
        /// at the initial value while the others still load.
        /// </summary>
        public async System.Threading.Tasks.Task<DestinationMarkupLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin)
        {
            var dto = new DestinationMarkupLookupsDTO
            {
                CurrentUserIATABranchId = userIataBranchId.GetValueOrDefault(),
                IsSuperAdmin = isSuperAdmin
            };

            // Super-admin: branch = -1 (every active branch across all
            // companies). Other users: own branch only.
            try
            {
                if (isSuperAdmin)
                {
                    var list = await _branchRepo.GetByCompanyId(companyId: -1);
                    dto.Branches = list
                        .Select(b => new BranchDTO
                        {
                            IATABranchId = b.IATABranchId,
                            BranchName   = b.BranchName,
                            CompanyId    = b.CompanyId
                        })
                        .OrderBy(b => b.BranchName)
                        .ToList();
                }
                else if (userIataBranchId.HasValue && userIataBranchId.Value > 0)
                {
                    // A user who is not a super admin sees only their own branch. If that branch
                    // is not found, or the user has no positive branch id, no branch entries are
                    // added.
                    var own = await _branchRepo.GetIATAbranchesWithID(userIataBranchId.Value);
                    if (own != null)
                    {
                        dto.Branches.Add(new BranchDTO
                        {
                            IATABranchId = own.IATABranchId,
                            BranchName   = own.BranchName,
                            CompanyId    = own.CompanyId
                        });
                    }
                }
            }
            catch (System.Exception ex) { _logger.LogError(ex, "Branches lookup failed"); }

            try
            {
                dto.TransactionTypes = await _lookupRepo.GetTransactionTypes();
            }
            catch (System.Exception ex) { _logger.LogError(ex, "Transaction types lookup failed"); }

            try
            {
                // Agencies follow the same scope as branches. Super admins get every agency. Other
                // users with a positive branch id get only their branch's agencies, filtered in
                // memory after all agencies are loaded. Anyone else leaves Agencies as
                // constructed.
                if (isSuperAdmin)
                    dto.Agencies = await _lookupRepo.GetAllAgencies();
                else if (userIataBranchId.HasValue && userIataBranchId.Value > 0)
                {
                    var all = await _lookupRepo.GetAllAgencies();
                    dto.Agencies = all.Where(a => a.IATABranchId == userIataBranchId.Value).ToList();
                }
            }
            catch (System.Exception ex) { _logger.LogError(ex, "Agencies lookup failed"); }

            try { dto.SalesGroups   = await _lookupRepo.GetSalesGroups(); }   catch (System.Exception ex) { _logger.LogError(ex, "Sales groups lookup failed"); }
            try { dto.SalesChannels = await _lookupRepo.GetSalesChannels(); } catch (System.Exception ex) { _logger.LogError(ex, "Sales channels lookup failed"); }

            // Backs the Search Module Type dropdown.
            try { dto.SearchModuleTypes = await _repo.GetSearchModuleTypes(); }
            catch (System.Exception ex) { _logger.LogError(ex, "Search module types lookup failed"); }

            return dto;
        }

        public async System.Threading.Tasks.Task<System.Collections.Generic.List<CriteriaOption>> GetCriteriaForProperty(int transactionTypeId)
        {
            // A property id of zero or less returns an empty list without calling the repository.
            if (transactionTypeId <= 0) return new System.Collections.Generic.List<CriteriaOption>();
            try { return await _repo.GetCriteria(transactionTypeId); }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "Criteria lookup failed for {Id}", transactionTypeId);
                return new System.Collections.Generic.List<CriteriaOption>();
            }
        }

        public async System.Threading.Tasks.Task<System.Collections.Generic.List<BranchDTO>> GetBranchesForCompany(int companyId)
        {
            // Returns the repository's branches for the company, or an empty list after logging a
            // failure.
            try { return await _lookupRepo.GetBranchesForCompany(companyId); }
            catch (System.Exception ex) { _logger.LogError(ex, "Branches for company {Id} failed", companyId); return new System.Collections.Generic.List<BranchDTO>(); }
        }

        public async System.Threading.Tasks.Task<System.Collections.Generic.List<AgencyLookupDTO>> GetAgenciesForBranch(int iataBranchId)
        {
            try
            {
                // Every agency is fetched and then filtered in memory by branch id. A branch with
                // no agencies gives an empty list.
                var all = await _lookupRepo.GetAllAgencies();
                return all.Where(a => a.IATABranchId == iataBranchId).ToList();
            }
            catch (System.Exception ex) { _logger.LogError(ex, "Agencies for branch {Id} failed", iataBranchId); return new System.Collections.Generic.List<AgencyLookupDTO>(); }
        }

        public async System.Threading.Tasks.Task<System.Collections.Generic.List<ApiOptionDTO>> GetApisForTransactionType(int transactionTypeId)
        {
            // APIs are looked up per transaction type, and a failure yields an empty list.
            try { return await _lookupRepo.GetApiTypes(transactionTypeId); }
            catch (System.Exception ex) { _logger.LogError(ex, "APIs for tt {Id} failed", transactionTypeId); return new System.Collections.Generic.List<ApiOptionDTO>(); }
        }
    }
}
