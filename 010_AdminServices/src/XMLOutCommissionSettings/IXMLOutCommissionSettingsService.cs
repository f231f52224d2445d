/*
 * Declares list, read, save and active toggle for XML-out commission settings; there is no delete.
 */
using Admin.DTO;

namespace Admin.Services.XMLOutCommissionSettings;

public interface IXMLOutCommissionSettingsService
{
    Task<List<XMLOutCommissionSettingsDTO>>   List();
    Task<XMLOutCommissionSettingsDTO>         GetById(long commissionId);
    /// <summary>
    /// Save takes the DTO itself rather than a separate request type.
    /// </summary>
    Task<bool>                                Save(XMLOutCommissionSettingsDTO dto, long currentUserId);
    Task<bool>                                ToggleActive(long commissionId, long currentUserId);
}
