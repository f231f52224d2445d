/*
 * Handles prayer text entries: listing, single reads, checked save and delete, with no on/off
 * action. Save requires only non-blank text and picks its message from Id. Delete rejects ids of
 * zero or below and treats zero affected rows as failure.
 */
namespace Admin.Services.Duaa;

using Admin.DTO;
using Admin.Repository.Duaa;

public class DuaaService : IDuaaService
{
    private readonly IDuaaRepository _repo;

    public DuaaService(IDuaaRepository repository)
    {
        _repo = repository;
    }

    public async Task<List<DuaaDTO>> GetAll()
    {
        return await _repo.GetAll();
    }

    public async Task<DuaaDTO> GetById(long id)
    {
        return await _repo.GetById(id);
    }

    public async Task<DuaaSaveResult> Save(DuaaSaveRequest req)
    {
        if (req is null) return new DuaaSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.DuaaText)) return new DuaaSaveResult { Success = false, Message = "Duaa text is required." };

        var ok = await _repo.Save(req);
        if (!ok) return new DuaaSaveResult { Success = false, Message = "Save failed." };
        // An Id above zero after Save gives "Duaa updated.", and anything else gives "Duaa
        // created.", so 0 reads as created.
        return new DuaaSaveResult
        {
            Success = true,
            Id = req.Id,
            Message = req.Id > 0 ? "Duaa updated." : "Duaa created."
        };
    }

    public async Task<DuaaSaveResult> Delete(long id)
    {
        if (id <= 0) return new DuaaSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Delete(id);
        // When no row matches, the method returns failure instead of reporting success for an id
        // that was never there.
        if (rows <= 0) return new DuaaSaveResult { Success = false, Message = "Nothing deleted." };
        return new DuaaSaveResult { Success = true, Id = id, Message = "Deleted." };
    }
}
