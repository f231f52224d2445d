/*
 * Reads and writes API access configuration rows: a full list, one row by its long id, and a
 * single save whose isUpdate flag picks insert or update.
 */
using Admin.DTO;

namespace Admin.Repository.APIAccessConfiguration;

public interface IAPIAccessConfigurationRepository
{
    Task<List<APIAccessConfigurationDTO>> List();
    Task<APIAccessConfigurationDTO?> GetById(long apiAccessId);

    /// <summary>
    /// Insert (isUpdate=false) or update (isUpdate=true) using the legacy inline SQL.
    /// Returns rows affected (0 if validation failed).
    /// </summary>
    Task<int> Save(APIAccessConfigurationDTO dto, bool isUpdate);
}
