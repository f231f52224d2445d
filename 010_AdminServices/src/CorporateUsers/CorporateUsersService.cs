/*
 * Passes user and corporate listings straight to the repository and adds request checks and status
 * messages around creating a corporate and flipping a user's active flag. ToggleUser reads the
 * user's current state before writing its negation, so it makes two repository calls in that
 * order.
 */
using Admin.DTO;
using Admin.Repository.CorporateUsers;

namespace Admin.Services.CorporateUsers
{
    public class CorporateUsersService : ICorporateUsersService
    {
        private readonly ICorporateUsersRepository _repository;

        public CorporateUsersService(ICorporateUsersRepository repository) { _repository = repository; }


        public async Task<List<CorporateUserListItemDTO>> ListUsers(string corporateId, int? userId) => await _repository.ListUsers(corporateId, userId);
        public async Task<List<CorporateOptionDTO>> ListCorporates() => await _repository.ListCorporates();


        public async Task<CorporateSaveResult> SaveCorporate(CorporateSaveRequest req)
        {

            if (req == null) return new CorporateSaveResult { Success = false, Message = "Request is required." };
            if (string.IsNullOrWhiteSpace(req.CorporateId))
                return new CorporateSaveResult { Success = false, Message = "Corporate name is required." };
            int corporateId = await _repository.SaveCorporate(req.CorporateId);
            // A positive id from the repository is reported as created; zero or less still counts
            // as success, with the message saying the corporate exists.
            return new CorporateSaveResult { Success = true, Message = corporateId > 0 ? "Corporate created." : "Corporate already exists." };
        }


        public async Task<CorporateSaveResult> ToggleUser(int userId)
        {

            if (userId <= 0) return new CorporateSaveResult { Success = false, Message = "Invalid id." };
            var list = await _repository.ListUsers(null, userId);
            var u = list.FirstOrDefault();
            if (u == null) return new CorporateSaveResult { Success = false, Message = "User not found." };
            // Writes the opposite of the flag just read, so a user read with IsActive true is
            // stored as false.
            var ok = await _repository.ToggleUser(userId, !u.IsActive);
            return new CorporateSaveResult { Success = ok, Message = ok ? "Status toggled." : "Toggle failed." };
        }
    }
}
