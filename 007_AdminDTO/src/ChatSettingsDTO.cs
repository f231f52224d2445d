/*
 * Carries the single chat on/off switch and the result of saving it.
 */
namespace Admin.DTO;

public class ChatSettingsDTO
{
    public bool ChatEnabled { get; set; }
}

public class ChatSettingsSaveResult
{
    public bool Success { get; set; }
    public string Message { get; set; }
}
