/*
 * Manages branches: validates and saves the main branch record, then writes its contacts, bank
 * details, certificates and credit accounts under the id that save returned. Reads turn stored
 * relative certificate paths into public URLs using PublicRoute, while uploads go through the
 * image storage under a fixed folder and return the resulting URL. Most methods catch and log
 * repository errors and return empty lists, false or a failed result, so a caller cannot tell a
 * failure from an empty answer; GetById and the customer types lookup let exceptions through.
 */
using Admin.DTO;
using Admin.Repository.BranchUnit;
using Admin.Repository.IATABranch;
using Admin.Repository.Lookup;
using Admin.Services.Storage;
using Microsoft.Extensions.Logging;

namespace Admin.Services.Branches
{
    public class BranchService : IBranchService
    {
        private readonly IIATABranchRepository _branches;
        private readonly IBranchUnitRepository _branchUnits;
        private readonly ILookupRepository _lookups;
        private readonly IBranchCertificateStorageOptions _certificateStorage;
        private readonly IImageStorage _imageStorage;
        private readonly ILogger<BranchService> _logger;

        /// <summary>
        /// Folder name passed to image storage for every certificate upload; it is separate from
        /// UploadRoot, which only the constructor uses.
        /// </summary>
        private const string CertificateFolder = "branch-certificates";

        public BranchService(
            IIATABranchRepository branches,
            IBranchUnitRepository branchUnits,
            ILookupRepository lookups,
            IBranchCertificateStorageOptions certificateStorage,
            IImageStorage imageStorage,
            ILogger<BranchService> logger)
        {
            _branches = branches;
            _branchUnits = branchUnits;
            _lookups = lookups;
            _certificateStorage = certificateStorage;
            _imageStorage = imageStorage;
            _logger = logger;

            // Creates the upload root at construction time when one is configured; an empty
            // UploadRoot skips this, so the default options touch no disk.
            if (!string.IsNullOrEmpty(_certificateStorage.UploadRoot) && !Directory.Exists(_certificateStorage.UploadRoot))
                Directory.CreateDirectory(_certificateStorage.UploadRoot);
        }

        public async Task<List<IATABranchDTO>> GetByCompany(int companyId)
        {
            // Ids of zero or less return an empty list without a repository call.
            if (companyId <= 0) return new List<IATABranchDTO>();
            try
            {
                var rows = await _branches.GetByCompanyId(companyId);
                return rows.OrderBy(x => x.BranchName).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "GetByCompany failed for {CompanyId}", companyId);
                return new List<IATABranchDTO>();
            }
        }

        public async Task<IATABranchDTO?> GetById(int iataBranchId)
        {
            var dto = await _branches.GetIATAbranchesWithID(iataBranchId);

            // Normalize certificate URL once on read.
            if (dto?.CertificationDocuments != null)
            {
                foreach (var cert in dto.CertificationDocuments)
                {
                    // Only relative paths are rewritten; anything starting with http in any case,
                    // or with a slash, is left as is, so absolute links and rooted paths survive
                    // unchanged.
                    if (!string.IsNullOrEmpty(cert.CertificateDocumentURL) &&
                        !cert.CertificateDocumentURL.StartsWith("http", StringComparison.OrdinalIgnoreCase) &&
                        !cert.CertificateDocumentURL.StartsWith("/", StringComparison.Ordinal))
                    {
                        // Slashes are trimmed on both sides so exactly one joins the parts: with
                        // the default route, cert_1.pdf becomes
                        // /uploads/branch-certificates/cert_1.pdf, and a route configured as
                        // /files/ gives /files/cert_1.pdf.
                        cert.CertificateDocumentURL =
                            _certificateStorage.PublicRoute.TrimEnd('/') + "/" + cert.CertificateDocumentURL.TrimStart('/');
                    }
                }
            }

            return dto;
        }

        public async Task<BranchSaveResult> Save(IATABranchDTO dto, string? userName = null, string? ipAddress = null)
        {
            // ------------------- Validation gate -------------------
            if (dto.CompanyId <= 0)
                return new BranchSaveResult { Success = false, Message = "Company is required" };
            if (string.IsNullOrWhiteSpace(dto.BranchName))
                return new BranchSaveResult { Success = false, Message = "Branch name is required" };
            if (string.IsNullOrWhiteSpace(dto.CityCode))
                return new BranchSaveResult { Success = false, Message = "City code is required" };
            if (string.IsNullOrWhiteSpace(dto.CurrencyCode))
                return new BranchSaveResult { Success = false, Message = "Currency is required" };
            if (string.IsNullOrWhiteSpace(dto.AddressLine1))
                return new BranchSaveResult { Success = false, Message = "Address line 1 is required" };
            // Checks run in this order and only the first failure is reported, so a dto missing
            // both company and branch unit reports the company.
            if (dto.BranchUnitId <= 0)
                return new BranchSaveResult { Success = false, Message = "Branch unit is required" };

            try
            {
                // Mode is 1 when the dto carries an existing IATABranchId and 0 otherwise; the
                // same flag picks the update or save message below.
                int mode = dto.IATABranchId > 0 ? 1 : 0;
                var id = await _branches.Save(dto, mode);
                // A non-positive id stops the whole save before any child rows are written, since
                // they all need the branch id.
                if (id <= 0)
                    return new BranchSaveResult { Success = false, Message = "Branch name already exists or save failed" };

                // Each child row is upserted in its own try, so one failing contact, bank entry or
                // certificate is logged and skipped while the rest are still written; the overall
                // result then reports the failure.
                int failed = 0;
                if (dto.Contacts != null)
                {
                    foreach (var c in dto.Contacts)
                    {
                        try { await _branches.UpsertContact(id, c); }
                        catch (Exception ex) { failed++; _logger.LogError(ex, "Save contact failed for branch {BranchId}", id); }
                    }
                }
                if (dto.BankInformations != null)
                {
                    foreach (var b in dto.BankInformations)
                    {
                        try { await _branches.UpsertBank(id, b); }
                        catch (Exception ex) { failed++; _logger.LogError(ex, "Save bank info failed for branch {BranchId}", id); }
                    }
                }
                if (dto.CertificationDocuments != null)
                {
                    foreach (var cert in dto.CertificationDocuments)
                    {
                        try { await _branches.UpsertCertificate(id, cert); }
                        catch (Exception ex) { failed++; _logger.LogError(ex, "Save certificate failed for branch {BranchId}", id); }
                    }
                }
                // Credit accounts are written only when Credit is set, and the repository gets the
                // whole dto together with the caller's userName and ipAddress.
                if (dto.Credit is not null)
                {
                    try { await _branches.UpsertAgencyAccounts(id, dto, userName, ipAddress); }
                    catch (Exception ex) { failed++; _logger.LogError(ex, "Save agency accounts failed for branch {BranchId}", id); }
                }

                return new BranchSaveResult
                {
                    Success = failed == 0,
                    IATABranchId = id,
                    Message = failed > 0 ? "Branch saved, but some of its contacts, bank entries, certificates or credit accounts failed"
                        : mode == 1 ? "Updated successfully" : "Saved successfully"
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save branch failed");
                return new BranchSaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> ToggleActive(int iataBranchId)
        {
            try
            {
                var rows = await _branches.ToggleActive(iataBranchId);
                return rows > 0;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "ToggleActive failed for {Id}", iataBranchId);
                return false;
            }
        }

        // ---------------- Lookups ----------------

        public async Task<BranchLookupsDTO> GetBootstrapLookups()
        {
            // Customer types are loaded outside any try, so their failure fails the whole call;
            // the other three lists each fall back to the empty list the DTO starts with.
            var result = new BranchLookupsDTO { CustomerTypes = await _lookups.GetCustomerTypes() };

            try { result.Companies = await _lookups.GetActiveCompanies(); }
            catch (Exception ex) { _logger.LogError(ex, "Companies lookup failed"); }

            try { result.Currencies = await _lookups.GetCurrencies(); }
            catch (Exception ex) { _logger.LogError(ex, "Currencies lookup failed"); }

            try { result.Countries = await _lookups.GetCountries(); }
            catch (Exception ex) { _logger.LogError(ex, "Countries lookup failed"); }

            return result;
        }

        public async Task<List<BranchUnitDTO>> GetBranchUnitsByCompany(int companyId)
        {
            // Same id guard as GetByCompany; results are sorted by unit name.
            if (companyId <= 0) return new List<BranchUnitDTO>();
            try
            {
                var rows = await _branchUnits.GetByCompanyId(companyId);
                return rows.OrderBy(x => x.BranchUnit).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "GetBranchUnitsByCompany failed for {CompanyId}", companyId);
                return new List<BranchUnitDTO>();
            }
        }

        public async Task<BranchCertificateUploadResult> SaveCertificateFileAsync(int iataBranchId, Stream stream, string originalFileName, CancellationToken ct = default)
        {
            if (string.IsNullOrWhiteSpace(originalFileName))
                return new BranchCertificateUploadResult { Success = false, Message = "Missing filename" };

            // accept PDF / image / Word documents
            var ext = Path.GetExtension(originalFileName).ToLowerInvariant();
            // The extension is lowercased first, so Scan.PDF passes as .pdf; only the name is
            // checked, not the file content.
            var allowed = new HashSet<string> { ".pdf", ".png", ".jpg", ".jpeg", ".doc", ".docx" };
            if (!allowed.Contains(ext))
                return new BranchCertificateUploadResult { Success = false, Message = "Only PDF / image / Word documents are allowed" };

            try
            {
                // The UTC timestamp down to milliseconds keeps repeated uploads for one branch
                // apart: branch 42 uploading a .png gets branch_cert_42_ plus the 17-digit stamp
                // plus .png, and the original file name is not kept.
                var stamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
                var storedName = $"branch_cert_{iataBranchId}_{stamp}{ext}";

                // The URL is whatever the storage returns; this method writes nothing to the
                // branch record and only hands the URL back.
                var url = await _imageStorage.SaveAsync(stream, storedName, CertificateFolder, ct);

                return new BranchCertificateUploadResult
                {
                    Success = true,
                    Url = url,
                    Message = "Uploaded"
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "SaveCertificateFile failed for branch {BranchId}", iataBranchId);
                return new BranchCertificateUploadResult { Success = false, Message = "Failed to save file" };
            }
        }
    }

    public class BranchCertificateStorageOptions : IBranchCertificateStorageOptions
    {
        public string UploadRoot { get; set; } = string.Empty;
        /// <summary>
        /// Default route used by GetById as the prefix for relative certificate paths; UploadRoot
        /// defaults to empty, which disables directory creation.
        /// </summary>
        public string PublicRoute { get; set; } = "/uploads/branch-certificates";
    }
    /// <summary>
    /// IATABranchId is set only on success and stays 0 on every failure.
    /// </summary>
    public class BranchSaveResult
    {
        public bool Success { get; set; }
        public int IATABranchId { get; set; }
        public string? Message { get; set; }
    }

    public class BranchCertificateUploadResult
    {
        public bool Success { get; set; }
        public string? Url { get; set; }
        public string? Message { get; set; }
    }

    /// <summary>
    /// Every list starts empty, so a lookup that failed in GetBootstrapLookups leaves an empty list
    /// rather than null.
    /// </summary>
    public class BranchLookupsDTO
    {
        public List<CompanyDTO> Companies { get; set; } = new();
        public List<CurrencyOptionDTO> Currencies { get; set; } = new();
        public List<CountryOptionDTO> Countries { get; set; } = new();
        public List<CustomerTypeDTO> CustomerTypes { get; set; } = new();
    }
}
