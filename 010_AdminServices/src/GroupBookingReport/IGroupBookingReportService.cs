/*
 * Contract for the group booking report, filtered by an optional booked-from and booked-to date
 * range.
 */
using Admin.DTO;

namespace Admin.Services.GroupBookingReport;

public interface IGroupBookingReportService
{
    Task<List<GroupBookingReportDTO>> GetAll(DateTime? bookedFrom, DateTime? bookedTo);
}
