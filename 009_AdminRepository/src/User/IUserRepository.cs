/*
 * Covers staff user access: login checks, agency mappings, login sessions, and one-time codes with
 * attempt counting. It also handles blocked users, password recovery and update, authenticator
 * details, user saves, user listings and permission lookup.
 */
using Admin.DTO;

namespace Admin.Repository.User
{
    public interface IUserRepository
    {
        Task<UserDTO> CheckUserLogin(
            string userName,
            string password,
            bool flag,
            bool isNewAdmin);

        Task<List<UserMappingAgencyList>> GetUserMultiAgencyByUserId(
            int iataBranchId,
            long userId);

        Task<int> InsertGalvazoLoginSession(LoginSessionDTO session);

        /// <summary>
        /// The caller supplies both the creation and expiry times, so the code's validity window is
        /// decided outside the repository.
        /// </summary>
        Task<int> SaveUserOtpDetails(
            string userName,
            string otp,
            DateTime created,
            DateTime expiry);

        /// <summary>
        /// Looks up a stored code by user name and code together.
        /// </summary>
        Task<UserOtpRecordDTO> CheckUserOtpExist(string userName, string otp);

        Task<int> UpdateUserAttempt(string userName);

        Task<IEnumerable<BlockedUserDTO>> GetAllBlockedUsers();

        Task<int> CheckUserExists(string userName, string afid, int loginType);

        Task<string> SelectPassDetailsForForgotPasswordAdmin(string email);

        Task<int> UpdateUserPassword(UserDTO user, int flag);

        Task<AuthenticatorDetailsDTO> GetAuthenticatorDetails(string userName);
    
        Task<int> SaveUserDetails(UserDetailsDTO user, bool isEdit);

        Task<List<UserListItemDTO>> ListUsers(int iataBranchId, int agencyId, int userId);

        Task<List<B2CUserListItemDTO>> ListB2CUsers(int agencyId, string nameEmail, int isRegisteredUser);

        /// <summary>
        /// Returns a nullable bool, so a caller must handle a null result separately from true and
        /// false.
        /// </summary>
        Task<bool?> ToggleUserActive(int userId);

        /// <summary>
        /// Permission ids come back as a HashSet, so duplicates collapse and membership checks need
        /// no scan.
        /// </summary>
        Task<HashSet<int>> GetPermissionIdsForUser(int userId);
    }
}
