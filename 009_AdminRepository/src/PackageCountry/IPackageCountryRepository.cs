/*
 * Contract for package countries: list by a B2B flag, insert or update from plain arguments, set
 * the active state by id, and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PackageCountry;

public interface IPackageCountryRepository
{
    Task<List<PackageCountryDTO>> GetPackageCountries(bool isB2b);
    Task<long> InsertOrUpdate(string countryName, string imageUrl, int countryId, string countryNameArabic, int iataBranchId);
    Task<int> DisablePackageCountry(int countryId, bool isActive);
    /// <summary>
    /// Delete is keyed by the country name, not by the int country id that the other calls use.
    /// </summary>
    Task<long> DeletePackageCountry(string countryName);
}
