/*
 * Lists, sends, deletes and marks staff messages as read through stored procedures, opening one
 * connection per call from the injected factory. List works out which user fills the sender
 * parameter and which fills the recipient parameter before querying. Map then turns each returned
 * row into a message DTO. Every method catches all exceptions, logs a warning and returns an empty
 * list, false or 0. The two id-based methods skip the database for ids of zero or less.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Data.Common;

namespace Admin.Repository.StaffMessages;

public class StaffMessagesRepository : IStaffMessagesRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<StaffMessagesRepository> _logger;

    public StaffMessagesRepository(IDbConnectionFactory cf, ILogger<StaffMessagesRepository> logger)
    {
        _cf = cf; _logger = logger;
    }

    public async Task<List<StaffMessageDTO>> List(string type, string forUserName, string otherUserName)
    {
        try
        {
            using DbConnection c = _cf.Create();
            var p = new DynamicParameters();
            // With no other user, forUserName goes into @FromAddress and @ToAddress is null. With
            // one, for example other "u2" and for "u1", @FromAddress is "u2" and @ToAddress is
            // "u1".
            string fromAddr, toAddr;
            if (string.IsNullOrWhiteSpace(otherUserName))
            {
                fromAddr = forUserName ?? string.Empty;
                toAddr = string.Empty;
            }
            else
            {
                fromAddr = otherUserName;
                toAddr = forUserName ?? string.Empty;
            }

            p.Add("@FromAddress", fromAddr, DbType.String);
            // A null type becomes "Inbox", but an empty or whitespace type is passed through
            // unchanged.
            p.Add("@Type", type ?? "Inbox", DbType.String);
            // An empty recipient is sent as a database null rather than as an empty string.
            p.Add("@ToAddress", string.IsNullOrEmpty(toAddr) ? null : toAddr, DbType.String);
            var rows = await c.QueryAsync("GetStaffMessages", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetStaffMessages failed (type={Type})", type);
            return new List<StaffMessageDTO>();
        }
    }

    public async Task<bool> Send(string toUserName, string fromUserName, string message)
    {
        try
        {
            using DbConnection c = _cf.Create();
            var p = new DynamicParameters();
            // toUserName is passed unchanged, while a null message or sender becomes an empty
            // string.
            p.Add("@ToAddress", toUserName, DbType.String);
            p.Add("@Message", message ?? string.Empty, DbType.String);
            p.Add("@FromAddress", fromUserName ?? string.Empty, DbType.String);
            // Success requires at least one affected row. A procedure that suppresses row counts
            // makes ExecuteAsync report -1, so this returns false even after a save.
            return await c.ExecuteAsync("SaveStaffMessageDetails", p, commandType: CommandType.StoredProcedure) > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveStaffMessageDetails failed");
            return false;
        }
    }

    public async Task<int> Delete(int messageId)
    {
        if (messageId <= 0) return 0;
        try
        {
            using DbConnection c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@MessageId", messageId, DbType.Int32);
            return await c.ExecuteAsync("DeleteStaffMessage", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteStaffMessage failed for {MessageId}", messageId);
            return 0;
        }
    }

    public async Task<int> MarkRead(int messageId)
    {
        if (messageId <= 0) return 0;
        try
        {
            using DbConnection c = _cf.Create();
            var p = new DynamicParameters();
            // The id is sent as text in @MsgId, whereas Delete passes it as an integer in
            // @MessageId.
            p.Add("@MsgId", messageId.ToString(), DbType.String);
            return await c.ExecuteAsync("UpdateReadStaffMessages", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateReadStaffMessages failed for {MessageId}", messageId);
            return 0;
        }
    }

    /// <summary>
    /// IsActive is read through GetBoolOr with true as its extra argument, while ReadStatus uses
    /// plain GetBool.
    /// </summary>
    private static StaffMessageDTO Map(IDictionary<string, object?> d) => new()
    {
        MessageId = RowAccess.GetInt(d, "MessageId"),
        UserId = RowAccess.GetString(d, "UserId"),
        FromAddress = RowAccess.GetString(d, "FromAddress"),
        Message = RowAccess.GetString(d, "Message"),
        Date = RowAccess.GetDateTime(d, "Date"),
        IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
        ReadStatus = RowAccess.GetBool(d, "ReadStatus")
    };
}
