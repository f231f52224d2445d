/*
 * Wraps the stored procedures that list package destination countries, add or update one, switch
 * it active or inactive, and delete one. Each method opens its own connection from the injected
 * factory and disposes it when it returns. It binds typed Dapper parameters with the names the
 * procedure expects and returns either the rows or the first scalar value. The methods share no
 * state beyond the factory, so they can be called in any order. Database errors are not caught
 * here and reach the caller.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.PackageCountry;

public class PackageCountryRepository : IPackageCountryRepository
{
    /// <summary>
    /// Set once in the constructor; every call creates a fresh connection from it rather than
    /// keeping one open.
    /// </summary>
    private IDbConnectionFactory _connectionFactory;
    public PackageCountryRepository(IDbConnectionFactory  connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }
    
    public async Task<List<PackageCountryDTO>> GetPackageCountries(bool isB2b)
    {
       
   
        using var conn = _connectionFactory.Create();
        
        // 3️⃣ Parameters (match SQL signature)
        var parameters = new DynamicParameters();
                // Any filtering by this flag happens in the procedure; the C# side applies none.
                parameters.Add("@isB2b", isB2b, dbType: DbType.Boolean); 
                
         
        // ToList materialises the rows before the connection is disposed at method end; an empty
        // result set gives an empty list, not null.
        return  (await conn.QueryAsync<PackageCountryDTO>(
            "GetPackgeCountries",
            parameters,
            commandType: System.Data.CommandType.StoredProcedure
        )).ToList();
    }

    public async Task<long> InsertOrUpdate(string countryName,string imageUrl,int countryId,string countryNameArabic,int iataBranchId)
    {
        using var conn = _connectionFactory.Create();
        
        // 3️⃣ Parameters (match SQL signature)
        var parameters = new DynamicParameters();
        parameters.Add("@CountryName", countryName, dbType: DbType.String);
        parameters.Add("@imageUrl", imageUrl, dbType: DbType.String);
        // The same method serves insert and update; countryId is always sent, and the procedure
        // decides which path applies.
        parameters.Add("@countryId", countryId, dbType: DbType.Int32);
        parameters.Add("@countryNameArabic", countryNameArabic, dbType: DbType.String);
        parameters.Add("@IataBranchID", iataBranchId, dbType: DbType.Int32);
     // Call stored procedure and get newly generated ID
        var result = await conn.ExecuteScalarAsync(
            "AddCountryPackge",
            parameters,
            commandType: System.Data.CommandType.StoredProcedure
        );

        // ExecuteScalarAsync yields the first column of the first row, and no row maps to 0, so
        // callers cannot tell "nothing returned" from an ID of 0; an int 42 from SQL becomes 42L.
        return result == null ? 0 : Convert.ToInt64(result);
    }

    public async Task<int> DisablePackageCountry(int countryId, bool isActive)
    {
        using var conn = _connectionFactory.Create();
        
        // 3️⃣ Parameters (match SQL signature)
        var parameters = new DynamicParameters();
        parameters.Add("@CountryID", countryId, dbType: DbType.Int32);
        // The flag is sent as given, so callers pass true here as well as false.
        parameters.Add("@IsActive", isActive, dbType: DbType.Boolean);
        var result = await conn.ExecuteScalarAsync(
            "DisablePackageCountry",
            parameters,
            commandType: System.Data.CommandType.StoredProcedure
        );

        // Same null-to-0 rule, but narrowed to int; a scalar outside int range makes
        // Convert.ToInt32 throw OverflowException.
        return result == null ? 0 : Convert.ToInt32(result);
    }

    /// Deletes a package country by name through the DeletePackgeCountry stored procedure.
    /// Returns the scalar result of the procedure, or 0 when it returns nothing.
    public async Task<long> DeletePackageCountry(string countryName)
    {
        using var conn = _connectionFactory.Create();
        
        var parameters = new DynamicParameters();
        // Only the name is sent, so the procedure gets no ID to match on.
        parameters.Add("@CountryName", countryName, dbType: DbType.String);
        
        var result = await conn.ExecuteScalarAsync(
            "DeletePackgeCountry",
            parameters,
            commandType: System.Data.CommandType.StoredProcedure
        );

        return result == null ? 0 : Convert.ToInt64(result);
    }
}
