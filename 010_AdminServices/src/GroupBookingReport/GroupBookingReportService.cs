/*
 * Passes the booked-from and booked-to bounds of the group booking report straight to the
 * repository. Either bound may be null, and unlike the offline booking list methods, no default or
 * ordering is applied here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Services.GroupBookingReport
{
    public class GroupBookingReportService : IGroupBookingReportService
    {
        private readonly Admin.Repository.GroupBookingReport.IGroupBookingReportRepository _repository;

        public GroupBookingReportService(Admin.Repository.GroupBookingReport.IGroupBookingReportRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<GroupBookingReportDTO>> GetAll(DateTime? bookedFrom, DateTime? bookedTo)
            => await _repository.GetAll(bookedFrom, bookedTo);
    }
}
