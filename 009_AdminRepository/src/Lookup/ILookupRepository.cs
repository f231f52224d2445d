/*
 * Read-only reference lists that take no arguments, except that branches and branch units are
 * narrowed by company id and API types by transaction type id.
 */
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.Lookup;

public interface ILookupRepository
{
    Task<List<CompanyDTO>> GetActiveCompanies();
    Task<List<BranchDTO>> GetBranchesForCompany(int companyId);
    Task<List<CustomerTypeDTO>> GetCustomerTypes();
    Task<List<AgencyLookupDTO>> GetAllAgencies();
    Task<List<CurrencyOptionDTO>> GetCurrencies();
    Task<List<CountryOptionDTO>> GetCountries();
    Task<List<SalesGroupDTO>> GetSalesGroups();
    Task<List<BranchUnitOptionDTO>> GetBranchUnitsForCompany(int companyId);
    Task<List<ApiOptionDTO>> GetApiTypes(int transactionTypeId);
    Task<List<SalesChannelDTO>> GetSalesChannels();
    Task<List<TransactionTypeOption>> GetTransactionTypes();
}
