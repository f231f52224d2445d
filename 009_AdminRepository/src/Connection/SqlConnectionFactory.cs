/*
 * Keeps the "ConString" connection string and turns it into a new, unopened SQL Server connection
 * on every Create call.
 */
using System;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;

namespace Admin.Repository.Connection
{
    public class SqlConnectionFactory : IDbConnectionFactory
    {
        private readonly string _connectionString;

        public SqlConnectionFactory(IConfiguration configuration)
        {
            // Fails when the factory is built if the setting is missing, instead of at the first
            // query.
            _connectionString = configuration.GetConnectionString("ConString")
                ?? throw new InvalidOperationException("Connection string 'ConString' is not configured.");
        }

        /// <summary>
        /// The caller owns each returned connection and must dispose it.
        /// </summary>
        public System.Data.Common.DbConnection Create()
            => new SqlConnection(_connectionString);
    }
}
