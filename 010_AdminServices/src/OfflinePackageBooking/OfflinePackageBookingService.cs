/*
 * Validates offline package bookings and passes them to the repository. There are two operations:
 * a list query over a date window, and a save of the booking header. ListOfflineBookings fills in
 * missing dates and puts the range in order before it queries. SaveHeader runs its checks in a
 * fixed order and returns the first failure as a message; it calls the repository only after every
 * check passes. A non-positive id and an exception both come back as the same "Save failed."
 * result, and the exception is logged as a warning instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Microsoft.Extensions.Logging;

namespace Admin.Services.OfflinePackageBooking
{
    public class OfflinePackageBookingService : IOfflinePackageBookingService
    {
        private readonly Admin.Repository.OfflinePackageBooking.IOfflinePackageBookingRepository _repository;
        private readonly Microsoft.Extensions.Logging.ILogger<OfflinePackageBookingService> _logger;

        public OfflinePackageBookingService(
            Admin.Repository.OfflinePackageBooking.IOfflinePackageBookingRepository repository,
            Microsoft.Extensions.Logging.ILogger<OfflinePackageBookingService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public async Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId)
        {
            // An unset toDate (DateTime.MinValue) becomes today. This must run before the fromDate
            // default, because that default is measured back from the resolved toDate. With
            // neither date set, the window is today minus 30 days through today.
            if (toDate == DateTime.MinValue) toDate = DateTime.Today;
            if (fromDate == DateTime.MinValue) fromDate = toDate.AddDays(-30);
            // Reversed bounds are swapped instead of rejected, so the repository always receives
            // fromDate <= toDate.
            if (fromDate > toDate) { var tmp = toDate; toDate = fromDate; fromDate = tmp; }
            return await _repository.ListOfflineBookings(fromDate, toDate, employee, iataBranchId, agencyId);
        }

        /// <summary>
        /// The checks stop at the first failure, so a request missing both the name and the dates
        /// reports only the name. Zero adults fails, but a total amount of exactly zero passes.
        /// </summary>
        public async Task<OfflineBookingSaveResult> SaveHeader(OfflinePackageBookingSaveRequest req, long currentUserId, string currentUserName)
        {
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };
            if (string.IsNullOrWhiteSpace(req.PackageName)) return new OfflineBookingSaveResult { Success = false, Message = "Package name is required." };
            if (req.StartDate == default(DateTime) || req.EndDate == default(DateTime))
                return new OfflineBookingSaveResult { Success = false, Message = "Start and end dates are required." };
            if (req.EndDate < req.StartDate)
                return new OfflineBookingSaveResult { Success = false, Message = "End date cannot be earlier than start date." };
            if (req.NoOfAdult <= 0)
                return new OfflineBookingSaveResult { Success = false, Message = "At least one adult is required." };
            if (req.TotalAmount < 0)
                return new OfflineBookingSaveResult { Success = false, Message = "Total amount must be non-negative." };

            // The name handed to the repository as the saver falls back to the numeric user id
            // when the user name is null or blank.
            string by = string.IsNullOrWhiteSpace(currentUserName) ? currentUserId.ToString() : currentUserName;
            try
            {
                long id = await _repository.SaveHeader(req, by);
                // The repository's return value is taken as the booking id, and zero or less
                // counts as failure. The created or updated wording depends only on whether the
                // request carried a PackageBookingId above zero.
                if (id <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
                return new OfflineBookingSaveResult
                {
                    Success = true,
                    BookingId = id,
                    Message = req.PackageBookingId > 0 ? "Offline package booking updated." : "Offline package booking created."
                };
            }
            catch (Exception ex)
            {
                // The exception is swallowed, and the caller sees the same message as for a
                // non-positive id. The logged warning is the only place the cause is kept.
                _logger.LogWarning(ex, "SaveHeader (Offline Package) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }
    }
}
