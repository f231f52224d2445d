/*
 * Declares branch administration and the storage settings for branch certificate uploads.
 * IBranchService lists a company's branches and reads or updates one branch. It also toggles a
 * branch's status, returns drawer lookups and branch units in single calls, and saves a
 * certificate image from a stream in one step. Save takes an optional user name and IP address
 * that default to null, so callers without request context can still save.
 * IBranchCertificateStorageOptions pairs an upload root with a public route, from which the upload
 * can store the file and form the path it returns. Only the certificate upload accepts a
 * CancellationToken.
 */
using Admin.DTO;

namespace Admin.Services.Branches;

public interface IBranchCertificateStorageOptions
{
    /// <summary>
    /// Where uploaded certificate files are stored. It must stay consistent with PublicRoute.
    /// </summary>
    string UploadRoot { get; }
    /// <summary>
    /// Route prefix for the returned certificate path. If it stops matching UploadRoot, saved paths
    /// point at files that are not there.
    /// </summary>
    string PublicRoute { get; }
}

/// <summary>
/// Branch Management (Admin) for the DORSARIO v12 Admin Panel.
///
/// Mirrors the v9 PHP dispatcher in v9/branch-management.php and the v12
/// C# BranchManagementController (Branch_Management/*) — the two share both
/// the SP and the AIDMC REST orchestration; only the response format differs.
///
/// Caller context (branch_id, login_user_id) is supplied in the request DTOs.
/// </summary>
public interface IBranchService
{
    /// <summary>
    /// List all branches for the given IATA Company. Main Branch is excluded
    /// (was_deleted = 0 and is_iata_branch = 0), mirroring v9 branch_management_list.php.
    /// </summary>
    Task<List<IATABranchDTO>> GetByCompany(int companyId);

    /// <summary>
    /// Get one branch by its IATA_Branch_ID. Returns null if the branch is not
    /// found or is the Main Branch filtered out by the SP.
    /// </summary>
    Task<IATABranchDTO?> GetById(int iataBranchId);

    /// <summary>
    /// Update an existing branch. Calls the same update SP as v9 / v12.
    /// Does NOT touch the Agencies table.
    /// </summary>
    Task<BranchSaveResult> Save(IATABranchDTO dto, string? userName = null, string? ipAddress = null);

    /// <summary>
    /// Toggle the branch status between 0 (Disable) and 1 (Active). Used by
    /// the tabbed filter on the v12 list page.
    /// </summary>
    Task<bool> ToggleActive(int iataBranchId);

    /// <summary>
    /// Returns everything the drawer needs in ONE trip:
    /// dropdown catalogs (HAP / Currency / Parent Branch / Branch Type /
    /// Category) + enabled/active payment gateways ordered by pg_name.
    ///
    /// Replaced the old GetFilterDropdownDataAsync + GetActivePaymentGateways pair.
    /// </summary>
    Task<BranchLookupsDTO> GetBootstrapLookups();

    /// <summary>
    /// Returns all non-deleted branch units for the BranchUnitID dropdown.
    /// </summary>
    Task<List<BranchUnitDTO>> GetBranchUnitsByCompany(int companyId);

    /// <summary>
    /// One-call save for the Finance & Payment Settings certificate/logo upload.
    /// Validates size (≤ 5 MB), image-format (jpg/jpeg/png/gif), and branch existence
    /// before writing to /uploads/branches/viscard/.
    /// On success persists the public path to A_IATA_Branch.Certification_logo via the
    /// existing U_upload_logo SP, so existing create/edit stored procs stay unchanged.
    ///
    /// Replaces the old v12 Branch_Management/UploadCertificateImage handler which
    /// called the generic b2c_file_upload_api endpoint.
    /// </summary>
    Task<BranchCertificateUploadResult> SaveCertificateFileAsync(
        int iataBranchId,
        Stream stream,
        string originalFileName,
        CancellationToken ct = default);
}
