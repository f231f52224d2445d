/*
 * Gives repositories one place to obtain database connections, one fresh opened connection per
 * call, so each repository method owns and disposes its own.
 */
using System.Data.Common;

namespace Admin.Repository.Connection;

/// <summary>
/// Creates a new, already-opened <see cref="DbConnection"/> for each call.
/// Callers MUST dispose the returned connection — the ADO.NET connection pool
/// hands back a logical connection and reuses the underlying physical one.
/// </summary>
public interface IDbConnectionFactory
{
    DbConnection Create();
}
