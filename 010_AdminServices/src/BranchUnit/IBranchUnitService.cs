using Admin.DTO;

namespace Admin.Services.BranchUnit;

/// <summary>
/// Operational unit inside each branch — e.g. "BKK Front Office" (type 1) or
/// "HKT Reservations" (type 2). A_Branch_Unit rows hang under I_IATA_Company
/// (BranchUnitID = CompanyID for direct branches; for branches created via
/// AIDMC wizard BranchUnitID = that branch's own IATABranchID).
///
/// Soft-delete only (WasDeleted = 1); disabled rows stay for audit and are
/// hidden from default list by the SP.
/// </summary>
public interface IBranchUnitService
{
    /// <summary>
    /// List all non-deleted branch units. Caller may filter by type and/or by
    /// parent branch unit. -1 / -1 returns all.
    /// </summary>
    Task<List<BranchUnitDTO>> GetAll(int branchUnitType, long branchUnitId);

    /// <summary>Returns a single unit by ID; null when not found or removed.</summary>
    Task<BranchUnitDTO?> GetById(long branchUnitId);

    /// <summary>
    /// Create or update a unit. Branch_Unit_ID == 0 → INSERT, else UPDATE.
    /// On INSERT, BranchUnitID is derived from CompanyID + date_tag + six
    /// branch-prefix flags, matching the v9 upload_branch_unit pipeline.
    /// </summary>
    Task<BranchUnitSaveResult> Save(BranchUnitDTO dto);

    /// <summary>Atomically flips Enabled between 0 and 1.</summary>
    Task<bool> ToggleActive(long branchUnitId);

    /// <summary>Soft-deletes the row: WasDeleted 0 → 1. Default list hides it afterwards.</summary>
    Task<bool> Delete(long branchUnitId);

    /// <summary>Catalog of companies for the "Parent Branch" dropdown.</summary>
    Task<List<CompanyDTO>> GetCompanies();

    /// <summary>Fixed catalog of three branch-unit types (Back Office / Airline Ticket PNR / Group Ticket PNR).</summary>
    List<BranchUnitTypeOption> GetBranchUnitTypes();
}
