/*
 * Lists, reads, saves and deletes text-message charge settings, returning plain booleans or null
 * instead of result objects.
 */
using Admin.DTO;
using Admin.Repository.SMSManagement;


namespace Admin.Services.SMSManagement
{
    public class SMSManagementService : ISMSManagementService
    {
        private readonly ISMSManagementRepository repo;

        public SMSManagementService(ISMSManagementRepository repository)
        {
            repo = repository;
        }

        public async Task<List<SMSSettingItemDTO>> List()
        {
            return await repo.List();
        }

        public async Task<SMSSettingItemDTO?> GetById(int id)
        {
            // An id of zero or less returns null without calling the repository.
            if (id <= 0)
            {
                return null;
            }
            return await repo.GetById(id);
        }

        public async Task<bool> Save(SMSSettingItemDTO dto, long currentUserId)
        {
            // A charge of zero passes; only a negative charge or a null item is refused.
            if (dto == null || dto.SMSCharge < 0)
            {
                return false;
            }
            // An update is done as: insert, then delete the original.
            // The user id is passed as text, or as null when it is zero or less.
            string? uidStr = currentUserId > 0 ? currentUserId.ToString() : null;
            int newId = await repo.Save(dto, uidStr);
            if (newId > 0 && dto.Id > 0)
            {
                await repo.Delete(dto.Id);
            }
            // Success rests only on the insert yielding a positive id. For an update, the original
            // is deleted only after the insert succeeds.
            return newId > 0;
        }

        public async Task<bool> Delete(int id, long currentUserId)
        {
            if (id <= 0)
            {
                return false;
            }
            int rows = await repo.Delete(id);
            return rows > 0;
        }
    }
}
