/*
 * Validates offline activity bookings and passes them to the repository. It offers a date-window
 * list query and a header save, with no passenger step. The list window defaults to the 30 days
 * ending today, and reversed bounds are swapped. SaveHeader checks the name, date, adult count and
 * amount in order and returns the first failure as a message. Otherwise it hands the request and a
 * saver name to the repository, and a non-positive id or an exception becomes "Save failed.".
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Microsoft.Extensions.Logging;

namespace Admin.Services.OfflineActivityBooking
{
    public class OfflineActivityBookingService : IOfflineActivityBookingService
    {
        private readonly Admin.Repository.OfflineActivityBooking.IOfflineActivityBookingRepository _repository;
        private readonly Microsoft.Extensions.Logging.ILogger<OfflineActivityBookingService> _logger;

        public OfflineActivityBookingService(
            Admin.Repository.OfflineActivityBooking.IOfflineActivityBookingRepository repository,
            Microsoft.Extensions.Logging.ILogger<OfflineActivityBookingService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public async Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId)
        {
            // A missing end date becomes today, and a missing start date becomes 30 days before
            // the resolved end date.
            if (toDate == DateTime.MinValue) toDate = DateTime.Today;
            if (fromDate == DateTime.MinValue) fromDate = toDate.AddDays(-30);
            // Reversed bounds are swapped, so the repository always receives an ordered range.
            if (fromDate > toDate) { var tmp = toDate; toDate = fromDate; fromDate = tmp; }
            return await _repository.ListOfflineBookings(fromDate, toDate, employee, iataBranchId, agencyId);
        }

        public async Task<OfflineBookingSaveResult> SaveHeader(OfflineActivityBookingSaveRequest req, long currentUserId, string currentUserName)
        {
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };
            if (string.IsNullOrWhiteSpace(req.ActivityName)) return new OfflineBookingSaveResult { Success = false, Message = "Activity name is required." };
            if (req.ActivityDate == default(DateTime)) return new OfflineBookingSaveResult { Success = false, Message = "Activity date is required." };
            // Zero adults fails, but a total amount of exactly zero passes the next check.
            if (req.NoOfAdult <= 0) return new OfflineBookingSaveResult { Success = false, Message = "At least one adult is required." };
            if (req.TotalAmount < 0) return new OfflineBookingSaveResult { Success = false, Message = "Total amount must be non-negative." };

            // The saver name falls back to the numeric user id when the user name is null or
            // blank.
            string by = string.IsNullOrWhiteSpace(currentUserName) ? currentUserId.ToString() : currentUserName;
            try
            {
                long id = await _repository.SaveHeader(req, by);
                // Zero or less from the repository counts as failure. The created or updated
                // wording depends on the request's ActivityBookingId.
                if (id <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
                return new OfflineBookingSaveResult
                {
                    Success = true,
                    BookingId = id,
                    Message = req.ActivityBookingId > 0 ? "Offline activity booking updated." : "Offline activity booking created."
                };
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller sees only "Save failed.".
                _logger.LogWarning(ex, "SaveHeader (Offline Activity) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }
    }
}
