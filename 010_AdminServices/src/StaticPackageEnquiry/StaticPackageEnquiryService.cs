/*
 * Lists and deletes package enquiries by passing a date window or an id to the injected
 * repository.
 */
using Admin.DTO;
using Admin.Repository.StaticPackageEnquiry;


namespace Admin.Services.StaticPackageEnquiry
{
    public class StaticPackageEnquiryService : IStaticPackageEnquiryService
    {
        private readonly IStaticPackageEnquiryRepository repo;

        public StaticPackageEnquiryService(IStaticPackageEnquiryRepository repository)
        {
            repo = repository;
        }

        public async Task<List<StaticPackageEnquiryDTO>> GetAll(DateTime? validFrom, DateTime? validTo)
        {
            // A missing bound is widened to ten years either side of the current UTC time. A call
            // with both bounds null therefore covers a twenty-year span rather than nothing.
            DateTime from = validFrom ?? DateTime.UtcNow.AddYears(-10);
            DateTime to = validTo ?? DateTime.UtcNow.AddYears(10);
            return await repo.GetAll(from, to);
        }

        public async Task<StaticPackageEnquiryActionResult> Delete(long idEnquiry)
        {
            if (idEnquiry <= 0)
            {
                return new StaticPackageEnquiryActionResult { Success = false, Message = "Invalid id." };
            }
            // Ids of zero or less never reach the repository, and zero affected rows is reported
            // as Nothing deleted.
            int rows = await repo.Delete(idEnquiry);
            return rows <= 0
                ? new StaticPackageEnquiryActionResult { Success = false, Message = "Nothing deleted." }
                : new StaticPackageEnquiryActionResult { Success = true, IdEnquiry = idEnquiry, Message = "Deleted." };
        }
    }
}
