/*
 * Maintains manual ticketing rules: list, save, delete and a toggle of the active flag, all backed
 * by the repository. Save requires an API id and non-blank airline, source and destination codes.
 * It fills blank cabin and class codes with "-1" before storing. Toggle has no single-row lookup,
 * so it loads the full list to find the rule's current flag. No exception is caught here, so
 * repository errors reach the caller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Services.ManualTicketConfiguration
{
    public class ManualTicketConfigurationService : IManualTicketConfigurationService
    {
        private readonly Admin.Repository.ManualTicketConfiguration.IManualTicketConfigurationRepository _repository;

        public ManualTicketConfigurationService(Admin.Repository.ManualTicketConfiguration.IManualTicketConfigurationRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<ManualTicketConfigurationDTO>> List() => await _repository.List();

        public async Task<ManualTicketConfigurationSaveResult> Save(ManualTicketConfigurationSaveRequest req)
        {
            if (req == null) return new ManualTicketConfigurationSaveResult { Success = false, Message = "Request is required." };
            // ApiId must be positive. The following messages say "at least one", but the code
            // checks only that each string is non-blank; whatever the string holds is passed on as
            // given.
            if (req.ApiId <= 0) return new ManualTicketConfigurationSaveResult { Success = false, Message = "API is required." };
            if (string.IsNullOrWhiteSpace(req.AirlineCode)) return new ManualTicketConfigurationSaveResult { Success = false, Message = "At least one airline is required." };
            if (string.IsNullOrWhiteSpace(req.SourceCode)) return new ManualTicketConfigurationSaveResult { Success = false, Message = "At least one source code is required." };
            if (string.IsNullOrWhiteSpace(req.DestinationCode)) return new ManualTicketConfigurationSaveResult { Success = false, Message = "At least one destination code is required." };
            // Blank cabin and class codes are replaced in the request itself with the literal
            // "-1", so the repository never receives a blank value for them. A non-blank value is
            // kept as it is.
            if (string.IsNullOrWhiteSpace(req.CabinCode)) req.CabinCode = "-1";
            if (string.IsNullOrWhiteSpace(req.ClassCode)) req.ClassCode = "-1";

            bool ok = await _repository.Save(req);
            // The id in the result is echoed from the request. The created or updated wording
            // depends on whether that ManualTicketId is above zero.
            return ok
                ? new ManualTicketConfigurationSaveResult { Success = true, ManualTicketId = req.ManualTicketId, Message = req.ManualTicketId > 0 ? "Updated." : "Created." }
                : new ManualTicketConfigurationSaveResult { Success = false, Message = "Save failed." };
        }

        public async Task<ManualTicketConfigurationSaveResult> Delete(long manualTicketId)
        {
            // An id of zero or less is rejected without calling the repository. A row count of
            // zero returns "Nothing deleted.".
            if (manualTicketId <= 0) return new ManualTicketConfigurationSaveResult { Success = false, Message = "Invalid id." };
            int rows = await _repository.Delete(manualTicketId);
            return rows > 0
                ? new ManualTicketConfigurationSaveResult { Success = true, ManualTicketId = manualTicketId, Message = "Deleted." }
                : new ManualTicketConfigurationSaveResult { Success = false, Message = "Nothing deleted." };
        }

        public async Task<ManualTicketConfigurationSaveResult> Toggle(long manualTicketId)
        {
            if (manualTicketId <= 0) return new ManualTicketConfigurationSaveResult { Success = false, Message = "Invalid id." };
            // Loads every rule and takes the first one with a matching ManualTicketId. An unknown
            // id returns "Row not found." without writing. Otherwise the stored flag is inverted,
            // so two toggles restore the original state.
            var all = await _repository.List();
            var current = System.Linq.Enumerable.FirstOrDefault(all, r => r.ManualTicketId == manualTicketId);
            if (current == null) return new ManualTicketConfigurationSaveResult { Success = false, Message = "Row not found." };
            int rows = await _repository.Toggle(manualTicketId, !current.IsActive);
            return rows > 0
                ? new ManualTicketConfigurationSaveResult { Success = true, ManualTicketId = manualTicketId, Message = "Status toggled." }
                : new ManualTicketConfigurationSaveResult { Success = false, Message = "Toggle failed." };
        }
    }
}
