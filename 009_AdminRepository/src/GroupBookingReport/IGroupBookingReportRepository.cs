/*
 * Reads group booking report rows, with booked-from and booked-to dates that may each be null.
 */
namespace Admin.Repository.GroupBookingReport;
public interface IGroupBookingReportRepository
{
    Task<List<Admin.DTO.GroupBookingReportDTO>> GetAll(DateTime? bookedFrom, DateTime? bookedTo);
}
