/*
 * Backs the user add/edit screens and user lists. Lookups follow the chain company, branch,
 * agency, role, and each returns an empty list for a non-positive id. Save validates a
 * UserDetailsDTO, fills in its user name and user type from the email and chosen agency, hashes
 * any supplied password and writes through the user repository. The list and toggle calls catch
 * repository exceptions, log a warning and return an empty list or null, so callers see failure as
 * no data.
 */
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.User;
using Admin.Repository.Lookup;
using Admin.Repository.Agency;
using Admin.Repository.Role;
using Admin.Services.Security;

namespace Admin.Services.Users
{
    /// <summary>Outcome of a user save operation. Used by the BL service.</summary>
    public class UserSaveResult
    {
        public bool Success { get; set; }
        /// <summary>
        /// Set only when the repository save runs; results built by Fail leave it at 0.
        /// </summary>
        public int RowsAffected { get; set; }
        public string Message { get; set; }
    }

    public class UserDetailsService : IUserDetailsService
    {
        private readonly IUserRepository userRepository;
        private readonly ILookupRepository lookupRepository;
        private readonly IAgencyRepository agencyRepository;
        private readonly IRoleRepository roleRepository;
        private readonly ILogger<UserDetailsService> logger;

        public UserDetailsService(IUserRepository userRepository, ILookupRepository lookupRepository, IAgencyRepository agencyRepository, IRoleRepository roleRepository, ILogger<UserDetailsService> logger)
        {
            this.userRepository = userRepository;
            this.lookupRepository = lookupRepository;
            this.agencyRepository = agencyRepository;
            this.roleRepository = roleRepository;
            this.logger = logger;
        }

        public async Task<UserAddLookupsDTO> GetBootstrapLookups()
        {
            // If the company lookup throws, the error is logged and the DTO is still returned with
            // Companies left at its initial value.
            var dto = new UserAddLookupsDTO();

            try
            {
                dto.Companies = await lookupRepository.GetActiveCompanies();
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "GetActiveCompanies failed for user lookups");
            }

            return dto;
        }

        public async Task<List<BranchDTO>> BranchesForCompany(int companyId)
        {
            if (companyId <= 0)
            {
                return new List<BranchDTO>();
            }

            return await lookupRepository.GetBranchesForCompany(companyId);
        }

        public async Task<List<AgencyListItemDTO>> AgenciesForBranch(int iataBranchId)
        {
            if (iataBranchId <= 0)
            {
                return new List<AgencyListItemDTO>();
            }

            // The agency list is capped at 500 rows, with agency id 0 and a null name filter
            // passed as given.
            return await agencyRepository.List(iataBranchId, agencyId: 0, agencyNameLike: null, maxRows: 500);
        }

        public async Task<List<UserRoleOptionDTO>> RolesForAgency(int agencyId)
        {
            if (agencyId <= 0)
            {
                return new List<UserRoleOptionDTO>();
            }

            var agency = await agencyRepository.GetById(agencyId);
            if (agency is null)
            {
                return new List<UserRoleOptionDTO>();
            }

            // Role options come from the agency's CustomerType, the same value Save copies into
            // UserTypeId.
            var roles = await roleRepository.GetGalvazoRolesByAgencyType(agency.CustomerType);

            // Roles with a non-positive id or a null or empty name are dropped before mapping.
            return roles
                .Where(r => r.Id > 0 && !string.IsNullOrEmpty(r.Name))
                .Select(r => new UserRoleOptionDTO { RoleId = r.Id, Name = r.Name })
                .ToList();
        }

        public async Task<UserSaveResult> Save(UserDetailsDTO user, string plainTextPassword)
        {
            // Checks run in the order email, name, agency, role, so only the first missing field
            // is reported.
            if (string.IsNullOrWhiteSpace(user.Email))
            {
                return Fail("Email is required");
            }

            if (string.IsNullOrWhiteSpace(user.Name))
            {
                return Fail("Name is required");
            }

            if (user.AgencyId <= 0)
            {
                return Fail("Agency is required");
            }

            if (user.RoleId <= 0)
            {
                return Fail("Role is required");
            }

            // A positive UserId means update; zero or below means create, which also needs a
            // password and an unused user name.
            var isEdit = user.UserId > 0;
            user.UserName = user.Email.Trim();

            var agency = await agencyRepository.GetById(user.AgencyId);
            if (agency is null)
            {
                return Fail("Agency not found");
            }

            // Force UserType to the selected agency's customer type — keeps role lookups consistent.
            user.UserTypeId = agency.CustomerType;

            if (!isEdit)
            {
                if (string.IsNullOrWhiteSpace(plainTextPassword))
                {
                    return Fail("Password is required");
                }

                // The duplicate check uses the derived user name, and any count above zero blocks
                // creation; edits skip this check.
                var existing = await userRepository.CheckUserExists(user.UserName, null, 101);
                if (existing > 0)
                {
                    return Fail("User " + user.UserName + " already exists");
                }
            }

            // Hash password only when the caller provided one.
            if (!string.IsNullOrWhiteSpace(plainTextPassword))
            {
                // The password is trimmed first, so leading and trailing spaces are not part of
                // the hashed value.
                user.Password = PasswordHasher.Hash(plainTextPassword.Trim());
                user.IsEncrypt = false;
            }
            else
            {
                // With no password given, which only an edit can reach, Password is sent as null;
                // IsEncrypt is false in both branches.
                user.Password = null;
                user.IsEncrypt = false;
            }

            try
            {
                // A zero row count gives Success false with "Save returned 0 rows"; an exception
                // is logged with the user name and becomes "Save failed".
                var rows = await userRepository.SaveUserDetails(user, isEdit);
                return new UserSaveResult
                {
                    Success = rows > 0,
                    RowsAffected = rows,
                    Message = rows > 0 ? (isEdit ? "User updated" : "User created") : "Save returned 0 rows"
                };
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "SaveUserDetails failed for UserName={UserName}", user.UserName);
                return Fail("Save failed");
            }
        }

        public async Task<List<UserListItemDTO>> ListUsers(int iataBranchId, int agencyId, int userId)
        {
            try
            {
                // A failing query is logged with all three filter ids and returns an empty list.
                return await userRepository.ListUsers(iataBranchId, agencyId, userId);
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "ListUsers failed for Branch={Branch} Agency={Agency} User={User}", iataBranchId, agencyId, userId);
                return new List<UserListItemDTO>();
            }
        }

        public async Task<List<B2CUserListItemDTO>> ListB2CUsers(int agencyId, string nameEmail, int isRegisteredUser)
        {
            try
            {
                // Filters pass straight through; on an exception the caller gets an empty list,
                // the same as when no users match.
                return await userRepository.ListB2CUsers(agencyId, nameEmail, isRegisteredUser);
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "ListB2CUsers failed for Agency={Agency} NameEmail={NameEmail} IsRegistered={Reg}", agencyId, nameEmail, isRegisteredUser);
                return new List<B2CUserListItemDTO>();
            }
        }

        public async Task<bool?> ToggleUserActive(int userId)
        {
            try
            {
                // Null means the repository call threw; otherwise its boolean is returned
                // unchanged.
                return await userRepository.ToggleUserActive(userId);
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "ToggleUserActive failed for UserId={Id}", userId);
                return null;
            }
        }

        /// <summary>
        /// Used for every early validation exit, with RowsAffected left at 0.
        /// </summary>
        private static UserSaveResult Fail(string message) => new UserSaveResult { Success = false, Message = message };
    }
}
