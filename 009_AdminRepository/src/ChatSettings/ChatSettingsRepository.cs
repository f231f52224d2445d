/*
 * Reads and writes the single on/off flag for the support chat through two stored procedures, each
 * on its own connection. Any error is logged and turned into a disabled chat or a false save, so a
 * database failure looks to callers like chat switched off.
 */
using System.Data;
using Admin.DataTypes;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.ChatSettings
{
    public class ChatSettingsRepository : IChatSettingsRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<ChatSettingsRepository> _logger;

        public ChatSettingsRepository(IDbConnectionFactory cf, ILogger<ChatSettingsRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        // Single-scalar probe; any failure returns false.
        public async Task<ChatSettingsDTO> Get()
        {
            try
            {
                using var c = _cf.Create();
                var raw = await c.ExecuteScalarAsync<object?>("GetChatSettings", commandType: CommandType.StoredProcedure);
                // The scalar is the first column of the first row. A bool is used as is, and no
                // row or NULL means off. Anything else goes through Convert.ToBoolean, so int 1
                // becomes true and 0 becomes false. A value that cannot convert throws and is
                // caught as off.
                bool enabled = raw switch
                {
                    bool b => b,
                    null or DBNull => false,
                    _ => Convert.ToBoolean(raw),
                };
                return new ChatSettingsDTO { ChatEnabled = enabled };
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetChatSettings failed");
                return new ChatSettingsDTO { ChatEnabled = false };
            }
        }

        public async Task<bool> Save(bool enabled)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@Chatsettings", enabled, DbType.Boolean);
                var n = await c.ExecuteAsync("UpdateChatsettings", p, commandType: CommandType.StoredProcedure);
                // The save counts as successful only if at least one row was affected.
                return n > 0;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "UpdateChatsettings failed");
                return false;
            }
        }
    }
}
