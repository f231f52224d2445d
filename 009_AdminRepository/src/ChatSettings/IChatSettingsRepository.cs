/*
 * Reads and writes the single chat-enabled setting.
 */
using Admin.DTO;

namespace Admin.Repository.ChatSettings;

/// <summary>
/// Settings_Chat is a single-row key/value table — historically there is exactly
/// one chat-enabled setting per install. Repository wrappers normalise to a
/// single DTO with a <see cref="ChatSettingsDTO.IsEnabled"/> flag.
/// </summary>
public interface IChatSettingsRepository
{
    /// <summary>
    /// Nullable because the table may have no row yet; after the first Save a row exists.
    /// </summary>
    Task<ChatSettingsDTO?> Get();

    /// <summary>
    /// Upsert — INSERT when no row exists, UPDATE otherwise.
    /// </summary>
    Task<bool> Save(bool enabled);
}
