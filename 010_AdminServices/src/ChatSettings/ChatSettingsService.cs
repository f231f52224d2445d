/*
 * Reads and saves the single live chat on/off setting. The flag goes straight to the repository,
 * and the result message is worded from it.
 */
namespace Admin.Services.ChatSettings;

using Admin.DTO;
using Admin.Repository.ChatSettings;

public class ChatSettingsService : IChatSettingsService
{
    private readonly IChatSettingsRepository _repo;

    public ChatSettingsService(IChatSettingsRepository repository)
    {
        _repo = repository;
    }

    public async Task<ChatSettingsDTO> Get()
    {
        return await _repo.Get();
    }

    public async Task<ChatSettingsSaveResult> Save(bool enabled)
    {
        var ok = await _repo.Save(enabled);
        if (!ok) return new ChatSettingsSaveResult { Success = false, Message = "Save failed." };
        // The requested flag, not the stored value, picks the message, so true gives "Chat
        // enabled.".
        return new ChatSettingsSaveResult { Success = true, Message = enabled ? "Chat enabled." : "Chat disabled." };
    }
}
