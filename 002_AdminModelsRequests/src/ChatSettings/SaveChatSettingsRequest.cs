/*
 * Saves one Enabled flag for chat settings, which is false when omitted.
 */
namespace Admin.Models.Requests.ChatSettings;

public sealed class SaveChatSettingsRequest
{
    public bool Enabled { get; set; }
}
