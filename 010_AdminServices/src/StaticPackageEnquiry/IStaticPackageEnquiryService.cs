using Admin.DTO;

namespace Admin.Services.StaticPackageEnquiry;

/// <summary>
/// Static Package Enquiry. Lists enquiries (optionally filtered by date
/// range) and deletes one.
/// </summary>
public interface IStaticPackageEnquiryService
{
    /// <summary>
    /// Returns enquiries, optionally filtered between
    /// <paramref name="validFrom"/> and <paramref name="validTo"/>.
    /// </summary>
    Task<List<StaticPackageEnquiryDTO>> GetAll(DateTime? validFrom, DateTime? validTo);

    /// <summary>
    /// Deletes one enquiry by id and returns the action result.
    /// </summary>
    Task<StaticPackageEnquiryActionResult> Delete(long idEnquiry);
}
