/*
 * Reads a user's stored credentials by user name and updates the password by user name; the update
 * returns no value.
 */
using Admin.DTO;

namespace Admin.Repository.UserCredential;

public interface IUserCredentialRepository
{
    Task<UserCredentialDTO> GetUserCredentials(string userName);
    Task UpdateUserPasswordByUserName(string userName, string password);
}
