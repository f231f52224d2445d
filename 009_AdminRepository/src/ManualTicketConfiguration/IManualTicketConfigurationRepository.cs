/*
 * Manual ticket configuration contract: list, save, delete, and a toggle to an explicit next
 * active value.
 */
namespace Admin.Repository.ManualTicketConfiguration;
public interface IManualTicketConfigurationRepository
{
    Task<List<Admin.DTO.ManualTicketConfigurationDTO>> List();
    Task<bool> Save(Admin.DTO.ManualTicketConfigurationSaveRequest req);
    Task<int> Delete(long manualTicketId);
    Task<int> Toggle(long manualTicketId, bool nextIsActive);
}
