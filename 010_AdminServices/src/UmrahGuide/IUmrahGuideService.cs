/*
 * Declares Umrah-guide CRUD; listing is per location string, and both save and delete return
 * UmrahGuideSaveResult.
 */
using Admin.DTO;

namespace Admin.Services.UmrahGuide;

/// <summary>
/// Umrah Guide admin CRUD.
/// </summary>
public interface IUmrahGuideService
{
    /// <summary>List guides for a location.</summary>
    Task<List<UmrahGuideDTO>>      GetAll(string location);
    /// <summary>
    /// Nullable result; check before use.
    /// </summary>
    Task<UmrahGuideDTO?>           GetById(long id);
    Task<UmrahGuideSaveResult>     Save(UmrahGuideSaveRequest req);
    Task<UmrahGuideSaveResult>     Delete(long id);
}
