/*
 * Reads the single chat setting as a nullable DTO and saves its on/off flag.
 */
using Admin.DTO;

namespace Admin.Services.ChatSettings;

/// <summary>
/// Chat Settings — single-row config controlling whether the B2B portal surfaces the chat button.
/// Writes via InsertUpdateChatSettings SP, reads via GetChatSettings SP.
/// </summary>
public interface IChatSettingsService
{
    Task<ChatSettingsDTO?> Get();
    Task<ChatSettingsSaveResult> Save(bool enabled);
}
