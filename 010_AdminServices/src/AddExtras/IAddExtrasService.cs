/*
 * Declares CRUD for add-extras services; Save and Delete both take the acting user's id and return
 * a SupplementServiceSaveResult rather than a bool.
 */
using Admin.DTO;

namespace Admin.Services.AddExtras
{
    /// <summary>
    /// Orchestrates Add Extras service CRUD.
    /// </summary>
    public interface IAddExtrasService
    {
        Task<List<AddExtrasDTO>> List();
        Task<AddExtrasDTO> Get(long id);
        Task<SupplementServiceSaveResult> Save(AddExtrasSaveRequest req, long currentUserId);
        Task<SupplementServiceSaveResult> Delete(long id, long currentUserId);
    }
}
