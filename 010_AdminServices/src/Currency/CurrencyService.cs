/*
 * Serves the currency conversion admin screen. It reads rates from the currency repository,
 * narrows them by branch and currency code, validates a rate and saves it as a CurrencyDTO, flips
 * a rate's display flag, and builds the dropdown data for the page. Each public method catches its
 * own repository exceptions, logs them, and returns an empty list, null, false or a failed result
 * instead of throwing. Both rate listings share ApplyBranchScope, where a travel agent's own
 * branch takes the place of whatever branch was requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.Currency;
using Admin.Repository.IATABranch;
using Admin.Repository.Lookup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.Currency
{
    public class CurrencyService : ICurrencyService
    {
        private readonly ICurrencyRepository _repository;
        private readonly ILookupRepository _lookupRepository;
        private readonly IIATABranchRepository _branchRepository;
        private readonly ILogger<CurrencyService> _logger;

        public CurrencyService(
            ICurrencyRepository currencyRepository,
            ILookupRepository lookupRepository,
            IIATABranchRepository iataBranchRepository,
            ILogger<CurrencyService> logger)
        {
            _repository = currencyRepository;
            _lookupRepository = lookupRepository;
            _branchRepository = iataBranchRepository;
            _logger = logger;
        }

        public async Task<List<CurrencyDTO>> GetRates(
            int isDisplay,
            int iataBranchId,
            string searchedCurrency,
            int? userIataBranchId,
            bool isTravelAgent)
        {
            try
            {
                // The repository applies the display filter. Branch and currency filtering then
                // run in memory on the returned list.
                var list = await _repository.GetByDisplay(isDisplay);
                list = ApplyBranchScope(list, iataBranchId, userIataBranchId, isTravelAgent);

                if (!string.IsNullOrWhiteSpace(searchedCurrency))
                {
                    // The match is exact and case-insensitive after trimming, so " usd " finds
                    // USD. A row whose code is null becomes empty and can never match a non-blank
                    // search.
                    var needle = searchedCurrency.Trim().ToLowerInvariant();
                    list = list
                        .Where(c => (c.CurrencyCode ?? string.Empty).ToLowerInvariant() == needle)
                        .ToList();
                }

                return list;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "GetRates failed");
                return new List<CurrencyDTO>();
            }
        }

        public async Task<List<CurrencyDTO>> GetAllRates(
            int iataBranchId,
            int? userIataBranchId,
            bool isTravelAgent)
        {
            try
            {
                // The repository is always called with 0 here. Any narrowing to one branch comes
                // from ApplyBranchScope afterwards.
                var list = await _repository.GetAllForBranch(0);
                return ApplyBranchScope(list, iataBranchId, userIataBranchId, isTravelAgent);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "GetAllRates failed");
                return new List<CurrencyDTO>();
            }
        }

        /// <summary>
        /// Returns null after logging when the repository throws.
        /// </summary>
        public async Task<CurrencyDTO> GetById(int currencyMainId)
        {
            try { return await _repository.GetById(currencyMainId); }
            catch (Exception ex)
            {
                _logger.LogError(ex, "GetById failed for {Id}", currencyMainId);
                return null;
            }
        }

        public async Task<CurrencySaveResult> Save(SaveCurrencyRequest request)
        {
            // Validation runs before the try block, so these rejections come back as results
            // without any logging.
            if (string.IsNullOrWhiteSpace(request.FromCurrencyCode))
                return new CurrencySaveResult { Success = false, Message = "From currency is required" };
            // An online rate may be saved with a ratio of zero or less, and the code below then
            // stores 0 for it.
            if (request.CurrencyRatio <= 0 && !request.IsOnlineRate)
                return new CurrencySaveResult { Success = false, Message = "Conversion ratio is required" };
            if (request.IATABranchId <= 0)
                return new CurrencySaveResult { Success = false, Message = "Branch is required" };

            try
            {
                // The stored ratio is the inverse of the value the admin typed:
                //   ConvertedRatio = 1 / (value the admin typed)
                // A ratio of 0 is stored as 0.
                double globalRate = request.CurrencyRatio > 0
                    ? (double)(1m / request.CurrencyRatio)
                    : 0.0;
                // The supplier ratio is inverted the same way as the global ratio: a typed 4 is
                // stored as 0.25. The division is done in decimal, and only the result is cast to
                // double.
                double supplierRate = request.SupplierConversionRatio > 0
                    ? (double)(1m / request.SupplierConversionRatio)
                    : 0.0;

                // IsEdit is not copied into the DTO; it only chooses the success message. A
                // deviation limit of zero or less is stored as 0. The supplier-ratio flag is true
                // only when a positive supplier ratio was given.
                var dto = new CurrencyDTO
                {
                    CurrencyCode           = request.FromCurrencyCode,
                    IATABranchCurrency     = request.ToCurrencyCode ?? string.Empty,
                    IATABranchId           = request.IATABranchId,
                    ConvertedRatio         = globalRate,
                    DecimalPoints          = request.DecimalPoints.ToString(),
                    IsOnlineRate           = request.IsOnlineRate ? 1 : 0,
                    DeviationLimit         = request.DeviationLimit > 0 ? request.DeviationLimit : 0,
                    SupplierConversionRatio= supplierRate,
                    isSupplierCurrencyRatio= request.SupplierConversionRatio > 0,
                    Commision              = (double)request.Commision,
                    IsPerCommission        = request.IsPerCommission,
                    UserName               = request.UserName
                };

                var rows = await _repository.Save(dto);
                // Zero affected rows counts as a failure even though no exception was raised.
                return rows > 0
                    ? new CurrencySaveResult { Success = true, RowsAffected = rows, Message = request.IsEdit > 0 ? "Updated" : "Saved" }
                    : new CurrencySaveResult { Success = false, Message = "Save failed" };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save currency failed");
                return new CurrencySaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        /// <summary>
        /// Returns true when the repository reports at least one changed row. The toggle itself
        /// happens in the repository.
        /// </summary>
        public async Task<bool> ToggleDisplay(int currencyMainId)
        {
            try { return await _repository.ToggleDisplayStatus(currencyMainId) > 0; }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Toggle display failed for {Id}", currencyMainId);
                return false;
            }
        }

        /// <summary>
        /// Each lookup has its own try block. A failing company, currency or branch query leaves
        /// only its own property at the value the DTO was created with, and the other lookups still
        /// load.
        /// </summary>
        public async Task<CurrencyLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin)
        {
            var dto = new CurrencyLookupsDTO
            {
                CurrentUserIATABranchId = userIataBranchId.GetValueOrDefault(),
                IsSuperAdmin = isSuperAdmin
            };

            try { dto.Companies = await _lookupRepository.GetActiveCompanies(); }
            catch (Exception ex) { _logger.LogError(ex, "Companies lookup failed"); }

            try { dto.Currencies = await _lookupRepository.GetCurrencies(); }
            catch (Exception ex) { _logger.LogError(ex, "Currencies lookup failed"); }

            try
            {
                if (isSuperAdmin)
                {
                    // `companyId: -1` requests branches of every company.
                    var list = await _branchRepository.GetByCompanyId(companyId: -1);
                    // Branch options are sorted by branch name for the picker.
                    dto.Branches = list
                        .Select(b => new CurrencyBranchOption
                        {
                            IATABranchId     = b.IATABranchId,
                            BranchName       = b.BranchName,
                            CompanyId        = b.CompanyId,
                            CompanyName      = b.CompanyName,
                            BranchCurrencyCode = b.CurrencyCode
                        })
                        .OrderBy(b => b.BranchName)
                        .ToList();
                }
                else if (userIataBranchId.HasValue && userIataBranchId.Value > 0)
                {
                    // Other users only get their own branch, looked up by id.
                    var branch = await _branchRepository.GetIATAbranchesWithID(userIataBranchId.Value);
                    // If the branch is not found, Branches stays as the DTO created it. A user who
                    // is not a super admin and has no positive branch id gets no branch entries
                    // either.
                    if (branch != null)
                    {
                        dto.Branches.Add(new CurrencyBranchOption
                        {
                            IATABranchId       = branch.IATABranchId,
                            BranchName         = branch.BranchName,
                            CompanyId          = branch.CompanyId,
                            CompanyName        = branch.CompanyName,
                            BranchCurrencyCode = branch.CurrencyCode
                        });
                    }
                }
            }
            catch (Exception ex) { _logger.LogError(ex, "Branches lookup failed"); }

            return dto;
        }

        /// <summary>
        /// An empty list is returned unchanged. A travel agent is always limited to their own
        /// branch, and requestedBranchId is ignored. If the agent has no branch id,
        /// GetValueOrDefault yields 0, so only rows with branch 0 remain. For anyone else, a
        /// positive requested id keeps only that branch's rows, and 0 or less keeps every row.
        /// Example: an agent on branch 12 who requests branch 30 gets the branch-12 rows.
        /// </summary>
        private static List<CurrencyDTO> ApplyBranchScope(
            List<CurrencyDTO> list,
            int requestedBranchId,
            int? userIataBranchId,
            bool isTravelAgent)
        {
            if (list.Count == 0) return list;

            if (isTravelAgent)
            {
                var userBranchId = userIataBranchId.GetValueOrDefault();
                return list.Where(c => c.IATABranchId == userBranchId).ToList();
            }

            if (requestedBranchId > 0)
                return list.Where(c => c.IATABranchId == requestedBranchId).ToList();

            return list;
        }
    }
}
