/*
 * Contract for manual ticket configurations keyed by manualTicketId; save, delete and toggle all
 * return the same save result type.
 */
using Admin.DTO;

namespace Admin.Services.ManualTicketConfiguration;

public interface IManualTicketConfigurationService
{
    Task<List<ManualTicketConfigurationDTO>> List();
    Task<ManualTicketConfigurationSaveResult> Save(ManualTicketConfigurationSaveRequest req);
    Task<ManualTicketConfigurationSaveResult> Delete(long manualTicketId);
    Task<ManualTicketConfigurationSaveResult> Toggle(long manualTicketId);
}
