/*
 * Validates offline hotel bookings and stores them in two steps. SaveHeader stores the stay and
 * returns its booking id. SavePassengers then attaches guests to that id and refuses to run until
 * it gets a positive BookingId. ListOfflineBookings fills in a default 30-day window ending today
 * and swaps reversed bounds before querying. Every check returns on its first failure with a
 * readable message. Repository failures, whether a non-positive result or an exception, become
 * "Save failed." after a logged warning.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Microsoft.Extensions.Logging;

namespace Admin.Services.OfflineHotelBooking
{
    public class OfflineHotelBookingService : IOfflineHotelBookingService
    {
        private readonly Admin.Repository.OfflineHotelBooking.IOfflineHotelBookingRepository _repository;
        private readonly Microsoft.Extensions.Logging.ILogger<OfflineHotelBookingService> _logger;

        public OfflineHotelBookingService(
            Admin.Repository.OfflineHotelBooking.IOfflineHotelBookingRepository repository,
            Microsoft.Extensions.Logging.ILogger<OfflineHotelBookingService> logger)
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

        public async Task<OfflineBookingSaveResult> SaveHeader(OfflineHotelBookingSaveRequest req, long currentUserId, string currentUserName)
        {
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };
            if (string.IsNullOrWhiteSpace(req.PropertyName)) return new OfflineBookingSaveResult { Success = false, Message = "Hotel name is required." };
            if (string.IsNullOrWhiteSpace(req.Destination)) return new OfflineBookingSaveResult { Success = false, Message = "City / destination is required." };
            if (req.CheckInDate == default(DateTime)) return new OfflineBookingSaveResult { Success = false, Message = "Check-in date is required." };
            if (req.CheckOutDate == default(DateTime)) return new OfflineBookingSaveResult { Success = false, Message = "Check-out date is required." };
            // Equal check-in and check-out values fail as well, so check-out must be strictly
            // later.
            if (req.CheckOutDate <= req.CheckInDate) return new OfflineBookingSaveResult { Success = false, Message = "Check-out date must be after check-in date." };
            // A NoOfNights of zero or less is derived from the calendar dates with the times
            // dropped. For example, check-in on the 3rd at 23:00 and check-out on the 5th at 01:00
            // gives 5 - 3 = 2 nights. A same-day stay that passed the check above gives 0 days,
            // which Math.Max raises to 1. The request is changed in place, so the repository sees
            // the filled value. A positive value from the caller is kept even if the dates
            // disagree with it.
            if (req.NoOfNights <= 0) req.NoOfNights = Math.Max(1, (req.CheckOutDate.Date - req.CheckInDate.Date).Days);

            // The saver name falls back to the numeric user id when the user name is null or
            // blank.
            string by = string.IsNullOrWhiteSpace(currentUserName) ? currentUserId.ToString() : currentUserName;
            try
            {
                long id = await _repository.SaveHeader(req, by);
                // Zero or less from the repository counts as failure. The created or updated
                // wording depends on the request's HotelBookingDetailId, not on what the
                // repository returned.
                if (id <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
                return new OfflineBookingSaveResult
                {
                    Success = true,
                    BookingId = id,
                    Message = req.HotelBookingDetailId > 0 ? "Offline hotel booking updated." : "Offline hotel booking created."
                };
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SaveHeader (Offline Hotel) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }

        public async Task<OfflineBookingSaveResult> SavePassengers(OfflineBookingPassengersSaveRequest req, long currentUserId)
        {
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };
            // Guests attach to an existing booking. A BookingId of zero or less means no header id
            // was supplied, so nothing is sent to the repository.
            if (req.BookingId <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save the booking header before adding guests." };
            if (req.Passengers == null || req.Passengers.Count == 0)
                return new OfflineBookingSaveResult { Success = false, Message = "At least one guest is required." };
            // Each guest needs a non-blank first name and a PassengerType from 0 to 2 inclusive.
            // Validation stops at the first bad guest and reports its 1-based position, so the
            // third entry appears as "Guest 3".
            for (int i = 0; i < req.Passengers.Count; i++)
            {
                var r = req.Passengers[i];
                if (string.IsNullOrWhiteSpace(r.FirstName))
                    return new OfflineBookingSaveResult { Success = false, Message = $"Guest {i + 1}: First name is required." };
                if (r.PassengerType < (int)PassengerType.Adult || r.PassengerType > (int)PassengerType.Infant)
                    return new OfflineBookingSaveResult { Success = false, Message = $"Guest {i + 1}: Type must be Adult, Child or Infant." };
            }

            try
            {
                int count = await _repository.SavePassengers(req);
                // The count is whatever the repository reports, and zero counts as failure even
                // after validation passed. The message quotes this count, not
                // req.Passengers.Count.
                if (count <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
                return new OfflineBookingSaveResult
                {
                    Success = true,
                    BookingId = req.BookingId,
                    Message = $"Saved {count} guest(s)."
                };
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller gets only the generic
                // message.
                _logger.LogWarning(ex, "SavePassengers (Offline Hotel) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }
    }
}
