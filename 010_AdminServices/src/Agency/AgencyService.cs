/*
 * Serves the agency admin screens by checking input and passing calls to the agency and lookup
 * repositories, with image storage used for logos. Most repository calls are wrapped so that a
 * failure is logged and turned into an empty list, a null or a result object with Success false
 * and a message. A few pass-throughs let exceptions reach the caller. Save decides between insert
 * and update from the agency id. Both logo uploads share one private routine that writes the file
 * first and then records its public URL through a repository delegate chosen by the caller.
 */
using Admin.DTO;
using Admin.Repository.Agency;
using Admin.Repository.Lookup;
using Admin.Services.Storage;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Admin.Services.Agency
{
    public class AgencyService : IAgencyService
    {
        private readonly IAgencyRepository _agencyRepository;
        private readonly ILookupRepository _lookupRepository;
        /// <summary>
        /// Writes logo files and returns the public URL that SaveLogoInternal then stores on the
        /// agency row.
        /// </summary>
        private readonly IImageStorage _imageStorage;
        private readonly ILogger<AgencyService> _logger;

        public AgencyService(
            IAgencyRepository agencyRepository,
            ILookupRepository lookupRepository,
            IImageStorage imageStorage,
            ILogger<AgencyService> logger)
        {
            _agencyRepository = agencyRepository;
            _lookupRepository = lookupRepository;
            _imageStorage = imageStorage;
            _logger = logger;
        }

        public async Task<AgencyLookupsDTO> GetBootstrapLookups()
        {
            var result = new AgencyLookupsDTO();
            // Customer types are loaded outside any try, so a failure here reaches the caller
            // instead of leaving one dropdown empty.
            result.CustomerTypes = await _lookupRepository.GetCustomerTypes();

            // Each lookup is best-effort: fail per-dropdown and log, so one broken lookup
            // does not wipe the whole page.
            try { result.Companies    = await _lookupRepository.GetActiveCompanies(); }
            catch (Exception ex) { _logger.LogError(ex, "Companies lookup failed"); }

            try { result.Currencies   = await _lookupRepository.GetCurrencies(); }
            catch (Exception ex) { _logger.LogError(ex, "Currencies lookup failed"); }

            try { result.Countries    = await _lookupRepository.GetCountries(); }
            catch (Exception ex) { _logger.LogError(ex, "Countries lookup failed"); }

            // Branches are loaded per company through BranchesForCompany.
            result.Branches = new List<BranchDTO>();
            return result;
        }

        /// <summary>
        /// Returns the repository's rows for the filters; on any exception it logs and returns an
        /// empty list, so callers see the same result for a failure as for no matches.
        /// </summary>
        public async Task<List<AgencyListItemDTO>> List(int iataBranchId, int agencyId, string agencyNameLike, int maxRows)
        {
            // A row cap of zero or less falls back to 100; for example, maxRows = 0 becomes 100
            // before the query.
            if (maxRows <= 0) maxRows = 100;
            try
            {
                return await _agencyRepository.List(iataBranchId, agencyId, agencyNameLike, maxRows);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Agency list failed");
                return new List<AgencyListItemDTO>();
            }
        }

        public async Task<AgencyDTO?> GetById(int agencyId)
        {
            // An id of zero or less returns null without touching the repository; exceptions from
            // the repository are not caught here.
            return agencyId > 0 ? await _agencyRepository.GetById(agencyId) : null;
        }

        public async Task<bool> ToggleActive(int agencyId)
        {
            // An id that is not positive returns false without calling the repository, which
            // otherwise decides the new state.
            if (agencyId <= 0) return false;
            return await _agencyRepository.ToggleActive(agencyId);
        }

        /// <summary>
        /// Validates in a fixed order and returns the first failure message; an AgencyId of zero or
        /// less means create, and anything else means update.
        /// </summary>
        public async Task<AgencySaveResult> Save(AgencyDTO dto)
        {
            if (string.IsNullOrWhiteSpace(dto.AgencyName))
                return new AgencySaveResult { Success = false, Message = "Agency name is required" };

            // An active credit flag needs a value in MaxCreditLimit; a limit of zero still passes
            // because only HasValue is checked.
            if (dto.IsActiveCreditLimit && !dto.MaxCreditLimit.HasValue)
                return new AgencySaveResult { Success = false, Message = "Credit limit is required when Credit is active" };

            if (dto.AgencyId <= 0)
            {
                // Branch and customer type are only required when creating; the update path below
                // does not check them again.
                if (dto.IATABranchId <= 0)
                    return new AgencySaveResult { Success = false, Message = "Main branch is required" };
                if (dto.CustomerType <= 0)
                    return new AgencySaveResult { Success = false, Message = "Agency type is required" };

                try
                {
                    var newId = await _agencyRepository.Insert(dto);
                    // Insert returns the new id, and any id not above zero is reported as a failed
                    // create.
                    return newId > 0
                        ? new AgencySaveResult { Success = true, AgencyId = newId, Message = "Created successfully" }
                        : new AgencySaveResult { Success = false, Message = "Create failed" };
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Agency insert failed");
                    return new AgencySaveResult { Success = false, Message = "Create failed" };
                }
            }

            try
            {
                var affected = await _agencyRepository.UpdateBasic(dto);
                // UpdateBasic returns the number of affected rows, so zero means no agency matched
                // the id; for example, AgencyId 57 with no row gives "Agency 57 not found".
                return affected > 0
                    ? new AgencySaveResult { Success = true, AgencyId = dto.AgencyId, Message = "Saved successfully" }
                    : new AgencySaveResult { Success = false, Message = $"Agency {dto.AgencyId} not found" };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Agency save failed for AgencyId={Id}", dto.AgencyId);
                return new AgencySaveResult { Success = false, Message = "Save failed" };
            }
        }

        public async Task<List<BranchDTO>> BranchesForCompany(int companyId)
        {
            var all = await _agencyRepository.BranchesForCompany(companyId);
            // Sorts by branch name and treats a null name as an empty string, so those entries
            // come first instead of throwing.
            return all.OrderBy(x => x.BranchName ?? string.Empty).ToList();
        }

        public async Task<AgencyLogoSaveResult> SaveAgencyLogo(int agencyId, Stream imageStream, string imageOriginalName)
        {
            // The folder and the file prefix are both "agency", and the delegate writes the URL
            // into the agency logo column.
            return await SaveLogoInternal(
                agencyId,
                imageStream,
                imageOriginalName,
                "agency",
                "agency",
                _agencyRepository.UpdateAgencyLogo);
        }

        public async Task<AgencyLogoSaveResult> SaveInvoiceLogo(int agencyId, Stream imageStream, string imageOriginalName)
        {
            // Uses the same routine as SaveAgencyLogo, but with the "invoice" folder and prefix
            // and the invoice logo column.
            return await SaveLogoInternal(
                agencyId,
                imageStream,
                imageOriginalName,
                "invoice",
                "invoice",
                _agencyRepository.UpdateInvoiceLogo);
        }

        public async Task<List<HapOptionDTO>> GetAllHaps()
        {
            // A pass-through with no catch, so repository exceptions reach the caller.
            return await this._agencyRepository.GetAllHaps();
        }

        public async Task<List<PaymentGatewayOptionDTO>> GetActivePaymentGateways()
        {
            return await this._agencyRepository.GetActivePaymentGateways();
        }

        /// <summary>
        /// updateColumn receives the agency id and the stored URL and returns the affected rows;
        /// the caller chooses which column it writes.
        /// </summary>
        private async Task<AgencyLogoSaveResult> SaveLogoInternal(
            int agencyId,
            Stream imageStream,
            string imageOriginalName,
            string s3Folder,
            string filePrefix,
            Func<int, string, Task<int>> updateColumn)
        {
            if (agencyId <= 0)
                return new AgencyLogoSaveResult { Success = false, Message = "Agency id is required" };

            // The extension is lower-cased before the check, so "Logo.PNG" passes as ".png"; any
            // other extension, or none, is rejected before the stream is read.
            var ext = Path.GetExtension(imageOriginalName).ToLowerInvariant();
            if (ext != ".png" && ext != ".jpg" && ext != ".jpeg" && ext != ".gif")
                return new AgencyLogoSaveResult { Success = false, Message = "Only PNG / JPG / GIF allowed" };

            try
            {
                // The UTC stamp runs to the millisecond, which keeps repeated uploads for one
                // agency from sharing a name; for example, prefix "invoice", id 42 and ".jpg" give
                // invoice_42_ followed by the 17-digit stamp and .jpg.
                var stamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
                var newName = $"{filePrefix}_{agencyId}_{stamp}{ext}";
                // The file is stored before the database update, so if the update then affects no
                // rows, the stored file stays in place and only a warning records it.
                var publicUrl = await _imageStorage.SaveAsync(imageStream, newName, s3Folder);
                var rows = await updateColumn(agencyId, publicUrl);
                if (rows <= 0)
                {
                    _logger.LogWarning("Logo file written but {Column} update affected 0 rows for AgencyId={Id}", filePrefix, agencyId);
                    return new AgencyLogoSaveResult { Success = false, Message = $"Agency {agencyId} not found" };
                }
                return new AgencyLogoSaveResult { Success = true, ImageUrl = publicUrl, Message = "Uploaded" };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save {Prefix} logo failed for AgencyId={Id}", filePrefix, agencyId);
                return new AgencyLogoSaveResult { Success = false, Message = "Upload failed" };
            }
        }
    }
}
