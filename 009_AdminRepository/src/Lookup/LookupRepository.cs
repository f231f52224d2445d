/*
 * Serves dropdown lookup lists to the admin tool by running stored procedures through Dapper and
 * mapping each row onto a DTO. Every method opens its own connection from the injected factory,
 * runs one query and disposes the connection before returning, so methods share no state and can
 * be called in any order. Customer types are a fixed list that never touches the database, and
 * currencies fall back to a fixed list when their query fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Admin.DTO;
using Admin.Repository.Connection;

namespace Admin.Repository.Lookup
{
    public class LookupRepository : ILookupRepository
    {
        /// <summary>
        /// Supplies a fresh connection per method call; it is the only state the repository holds.
        /// </summary>
        private readonly IDbConnectionFactory _connectionFactory;

        public LookupRepository(IDbConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        public async Task<List<CompanyDTO>> GetActiveCompanies()
        {
            // The using declaration disposes the connection when the method returns, after the
            // awaited query has finished and its rows have been turned into a List.
            using var conn = _connectionFactory.Create();

            return (await conn.QueryAsync<CompanyDTO>(
                    "SelectOrganisationIsActive",
                    commandType: CommandType.StoredProcedure
                )).ToList();
        }

        public async Task<List<BranchDTO>> GetBranchesForCompany(int companyId)
        {
            using var conn = _connectionFactory.Create();

            var parameters = new DynamicParameters();
            // The name must match the procedure's parameter; the id is passed through unchecked,
            // so zero or a negative value simply reaches the procedure.
            parameters.Add("@CompanyID", companyId, DbType.Int32);

            return (await conn.QueryAsync<BranchDTO>(
                    "SelectIATABranchesForCompany",
                    parameters,
                    commandType: CommandType.StoredProcedure
                )).ToList();
        }

        public async Task<List<CustomerTypeDTO>> GetCustomerTypes()
        {
            // Built in code on every call with no database access; the Value numbers are what
            // callers receive as customer-type ids.
            return new List<CustomerTypeDTO>
            {
                new CustomerTypeDTO { Value = 1, Text = "Travel Agent" },
                new CustomerTypeDTO { Value = 2, Text = "Affiliate" },
                new CustomerTypeDTO { Value = 3, Text = "Customer" },
                new CustomerTypeDTO { Value = 4, Text = "Corporate" },
                new CustomerTypeDTO { Value = 5, Text = "Branch" }
            };
        }

        public async Task<List<AgencyLookupDTO>> GetAllAgencies()
        {
            using var conn = _connectionFactory.Create();

            return (await conn.QueryAsync<AgencyLookupDTO>(
                    "SelectAllAgencyDetails",
                    commandType: CommandType.StoredProcedure
                )).ToList();
        }

        public async Task<List<CurrencyOptionDTO>> GetCurrencies()
        {
            // Created outside the try block, so a failure inside the factory itself is not caught
            // and reaches the caller.
            using var conn = _connectionFactory.Create();

            // Any exception from running or mapping the query is swallowed here, whatever its
            // type.
            try
            {
                return (await conn.QueryAsync<CurrencyOptionDTO>(
                    "SelectAllCurrencyConvertionDetails",
                    commandType: CommandType.StoredProcedure
                )).ToList();
            }
            catch
            {
                // Returned in place of database rows on any query failure, so callers get the same
                // seven currencies either way and cannot tell the fallback from real data.
                return new List<CurrencyOptionDTO>
                {
                    new CurrencyOptionDTO {CurrencyCode = "KWD", Currency = "Kuwaiti Dinar" },
                    new CurrencyOptionDTO { CurrencyCode = "USD", Currency = "US Dollar" },
                    new CurrencyOptionDTO { CurrencyCode = "EUR", Currency = "Euro" },
                    new CurrencyOptionDTO { CurrencyCode = "GBP", Currency = "British Pound" },
                    new CurrencyOptionDTO { CurrencyCode = "AED", Currency = "UAE Dirham" },
                    new CurrencyOptionDTO { CurrencyCode = "SAR", Currency = "Saudi Riyal" },
                    new CurrencyOptionDTO { CurrencyCode = "INR", Currency = "Indian Rupee" }
                };
            }
        }

        public async Task<List<CountryOptionDTO>> GetCountries()
        {
            using var conn = _connectionFactory.Create();

            return (await conn.QueryAsync<CountryOptionDTO>(
                    "SelectAllCountries",
                    commandType: CommandType.StoredProcedure
                )).ToList();
        }

        public async Task<List<SalesGroupDTO>> GetSalesGroups()
        {
            using var conn = _connectionFactory.Create();

            return (await conn.QueryAsync<SalesGroupDTO>(
                    "GetAllSalesGroup",
                    commandType: CommandType.StoredProcedure
                )).ToList();
        }

        public async Task<List<BranchUnitOptionDTO>> GetBranchUnitsForCompany(int companyId)
        {
            using var conn = _connectionFactory.Create();

            var parameters = new DynamicParameters();
            // Same company-id parameter as the branch lookup, sent to a different procedure that
            // returns branch units.
            parameters.Add("@CompanyID", companyId, DbType.Int32);

            return (await conn.QueryAsync<BranchUnitOptionDTO>(
                    "SelectBranchUnitsForCompany",
                    parameters,
                    commandType: CommandType.StoredProcedure
                )).ToList();
        }

        public async Task<List<ApiOptionDTO>> GetApiTypes(int transactionTypeId)
        {
            using var conn = _connectionFactory.Create();

            var parameters = new DynamicParameters();
            // Filters API names by transaction type; the ids come from the list that
            // GetTransactionTypes returns.
            parameters.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);

            return (await conn.QueryAsync<ApiOptionDTO>(
                    "SelectAPINameByType",
                    parameters,
                    commandType: CommandType.StoredProcedure
                )).ToList();
        }

        public async Task<List<SalesChannelDTO>> GetSalesChannels()
        {
            using var conn = _connectionFactory.Create();

            // An empty result set gives an empty list, not null, here and in every other query
            // method.
            return (await conn.QueryAsync<SalesChannelDTO>(
                    "GetSalesChanels",
                    commandType: CommandType.StoredProcedure
                )).ToList();
        }

        public async Task<List<TransactionTypeOption>> GetTransactionTypes()
        {
            using var conn = _connectionFactory.Create();

            return (await conn.QueryAsync<TransactionTypeOption>(
                    "SelectAllTransactionTypes",
                    commandType: CommandType.StoredProcedure
                )).ToList();
        }
    }
}
