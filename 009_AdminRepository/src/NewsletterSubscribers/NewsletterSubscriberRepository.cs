/*
 * Reads every newsletter subscriber through one parameterless stored procedure via Dapper and maps
 * each row to a DTO. Any exception is logged as a warning and yields an empty list.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.NewsletterSubscribers;

/// <summary>
/// NewsletterSubscribers repository. Bound to the <c>SelectAllNewsLetterSubscribers</c> proc.
/// Returns empty when the proc isn't reachable.
/// </summary>
public class NewsletterSubscriberRepository : INewsletterSubscriberRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<NewsletterSubscriberRepository> _logger;

    public NewsletterSubscriberRepository(IDbConnectionFactory cf, ILogger<NewsletterSubscriberRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<NewsletterSubscriberDTO>> GetAll()
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync("SelectAllNewsLetterSubscribers", commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllNewsLetterSubscribers failed"); return new(); }
    }

    /// <summary>
    /// The column keys are lowercase (email, newsType, date) and must match the procedure's result
    /// columns exactly.
    /// </summary>
    private static NewsletterSubscriberDTO Map(IDictionary<string, object?> d) => new()
    {
        Email    = RowAccess.GetString(d, "email"),
        NewsType = RowAccess.GetString(d, "newsType"),
        Date     = RowAccess.GetDateTime(d, "date"),
    };
}
