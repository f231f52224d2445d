/*
 * Declares two contracts for agency administration. IAgencyService covers bootstrap lookups, a
 * filtered and capped list, one-agency reads, active toggling, and one Save for both create and
 * edit. It also serves branch and supplier dropdowns and two logo uploads, which take a raw stream
 * plus the original file name. IAgencyStorageOptions supplies paired locations for those uploads:
 * a root and a public counterpart for each logo kind. An implementation can therefore store a file
 * under one and return a path built from the other. GetById is nullable, so callers must handle a
 * missing agency.
 */
using Admin.DTO;

namespace Admin.Services.Agency;

/// <summary>
/// Agencies Management for the DORSARIO v12 Admin Panel.
///
/// The current implementation lists agencies scoped by the branch passed in
/// the request. Existing SP signatures that accept an optional user branch
/// remain backward-compatible; passing 0 disables that extra restriction.
/// </summary>
public interface IAgencyService
{
    /// <summary>
    /// Returns the small dropdown options needed before the UI can load
    /// branches or J-states.
    /// </summary>
    Task<AgencyLookupsDTO> GetBootstrapLookups();

    /// <summary>
    /// Lists agencies. optional query filters mirror the v9/v12 Agencies
    /// page: branch, agency ID, agency name LIKE, and row cap.
    /// </summary>
    Task<List<AgencyListItemDTO>> List(
        int iataBranchId,
        int agencyId,
        string? agencyNameLike,
        int maxRows);

    /// <summary>
    /// Returns one agency for the edit drawer.
    /// </summary>
    Task<AgencyDTO?> GetById(int agencyId);

    /// <summary>
    /// Toggles Status and Validation between active and inactive together.
    /// </summary>
    Task<bool> ToggleActive(int agencyId);

    /// <summary>
    /// Creates a new agency (AgencyID = 0) or updates the existing one.
    /// SP orchestration (legacy v12 agency_create_or_edit):
    ///   create: signup → ensure K-state → user-exists check → create branch
    ///           → update AIDMC → (v9) set wallet redis → link user
    ///   edit:   update user + agency + invoice contact + K-state + AIDMC
    /// </summary>
    Task<AgencySaveResult> Save(AgencyDTO dto);

    /// <summary>Get all branches for a given company — used when user selects company in Agency drawer.</summary>
    Task<List<BranchDTO>> BranchesForCompany(int companyId);

    /// <summary>
    /// Upload an agency logo (jpg/png/gif, max 5 MB) and return the public
    /// path stored in A_Agency_detail.Agency_logo.
    /// Throws InvalidOperationException when the file fails validation or
    /// when the agency_create_or_edit SP signals a save conflict.
    /// </summary>
    Task<AgencyLogoSaveResult> SaveAgencyLogo(int agencyId, Stream imageStream, string imageOriginalName);

    /// <summary>
    /// Upload an agency invoice logo (jpg/png/gif, max 5 MB) and return the
    /// public path stored in A_Agency_detail.Agency_invoice_img.
    /// Mirrors v9 booking_requests_b2b.php upload_agency_invoice_logo handler.
    /// </summary>
    Task<AgencyLogoSaveResult> SaveInvoiceLogo(int agencyId, Stream imageStream, string imageOriginalName);

    /// <summary>Returns all flight-supplier HAPs for the Flight Supplier dropdown.</summary>
    Task<List<HapOptionDTO>> GetAllHaps();

    /// <summary>Returns payment-gateway options that can be linked to the selected flight supplier.</summary>
    Task<List<PaymentGatewayOptionDTO>> GetActivePaymentGateways();
}

/// <summary>Storage locations for agency logos and invoice logos.</summary>
public interface IAgencyStorageOptions
{
    /// <summary>
    /// Storage location for agency logos, read alongside AgencyLogoPublic, which is the form handed
    /// back to callers.
    /// </summary>
    string AgencyLogoRoot { get; }
    /// <summary>
    /// Public counterpart of AgencyLogoRoot. Changing one without the other breaks the pairing
    /// between stored files and returned paths.
    /// </summary>
    string AgencyLogoPublic { get; }
    /// <summary>
    /// Storage location for invoice logos, kept apart from the agency logo root so the two uploads
    /// do not share a folder setting.
    /// </summary>
    string InvoiceLogoRoot { get; }
    /// <summary>
    /// Public counterpart of InvoiceLogoRoot. Keep it in step with that root so returned invoice
    /// logo paths match the stored files.
    /// </summary>
    string InvoiceLogoPublic { get; }
}
