/*
 * Handles offline transfer bookings through three saves that must come in order. The header is
 * saved first and yields the booking id. The passengers and the extra details both refuse to run
 * without that id. Each save validates its request, stops at the first problem with a message for
 * the user, then calls the repository and maps its result to an OfflineBookingSaveResult.
 * Repository exceptions are logged as warnings and reported as a plain failure. The listing call
 * fills in and orders its date range before querying.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.OfflineTransferBooking;

namespace Admin.Services.OfflineTransferBooking
{
    public class OfflineTransferBookingService : IOfflineTransferBookingService
    {
        private readonly IOfflineTransferBookingRepository _repository;
        private readonly ILogger<OfflineTransferBookingService> _logger;

        public OfflineTransferBookingService(
            IOfflineTransferBookingRepository repository,
            ILogger<OfflineTransferBookingService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public async Task<List<OfflineBookingListRow>> ListOfflineBookings(
            DateTime fromDate, DateTime toDate, string employee,
            int iataBranchId, int agencyId)
        {
            // Defaults: the last 30 days up to today.
            if (toDate == default) toDate = DateTime.Today;
            // fromDate defaults from the possibly just-filled toDate. With both unset, the range
            // runs from 30 days before today to today. A caller giving only toDate gets the 30
            // days before that date.
            if (fromDate == default) fromDate = toDate.AddDays(-30);
            // Defensive: swap if the caller passed them inverted.
            if (fromDate > toDate)
            {
                // After the swap fromDate is the earlier date, so from the 20th to the 10th
                // becomes the 10th to the 20th. This also covers a caller who gave only a future
                // fromDate, since toDate then defaults to today.
                var tmp = toDate;
                toDate = fromDate;
                fromDate = tmp;
            }

            return await _repository.ListOfflineBookings(fromDate, toDate, employee, iataBranchId, agencyId);
        }

        public async Task<OfflineBookingSaveResult> SaveHeader(
            OfflineTransferBookingSaveRequest req, long currentUserId, string currentUserName)
        {
            // Header checks run in this order and the first failure is returned.
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };

            if (string.IsNullOrWhiteSpace(req.VehicleName))
                return new OfflineBookingSaveResult { Success = false, Message = "Vehicle / service name is required." };
            if (string.IsNullOrWhiteSpace(req.PickUpPoint))
                return new OfflineBookingSaveResult { Success = false, Message = "Pick-up point is required." };
            if (string.IsNullOrWhiteSpace(req.DropOffPoint))
                return new OfflineBookingSaveResult { Success = false, Message = "Drop-off point is required." };
            if (req.TransferDate == default)
                return new OfflineBookingSaveResult { Success = false, Message = "Transfer date is required." };
            // Zero and negative prices are both rejected.
            if (req.BookingPrice <= 0)
                return new OfflineBookingSaveResult { Success = false, Message = "Booking price must be positive." };
            // A missing pax count is derived and written back into the request: 2 adults and 1
            // child give 3, and 0 of each still gives 1.
            if (req.PaxCount <= 0)
                req.PaxCount = Math.Max(1, req.NoOfAdult + req.NoOfChild);

            // The recorded creator is the user name, or the numeric user id as text when no name
            // is given.
            var createdBy = string.IsNullOrWhiteSpace(currentUserName) ? currentUserId.ToString() : currentUserName;

            try
            {
                // The repository returns the booking id; 0 or less is treated as a failed save.
                long id = await _repository.SaveHeader(req, createdBy);
                if (id <= 0)
                    return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };

                // The created or updated wording depends on the id the request arrived with, not
                // on what the repository did.
                return new OfflineBookingSaveResult
                {
                    Success = true,
                    BookingId = id,
                    Message = req.TransfersBookingId > 0
                        ? "Offline transfers booking updated."
                        : "Offline transfers booking created."
                };
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SaveHeader (Offline Transfer) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }

        public async Task<OfflineBookingSaveResult> SavePassengers(
            OfflineBookingPassengersSaveRequest req, long currentUserId)
        {
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };
            // Passengers belong to a saved header, so a BookingId of 0 or less is refused before
            // any passenger is looked at.
            if (req.BookingId <= 0)
                return new OfflineBookingSaveResult { Success = false, Message = "Save the booking header before adding passengers." };
            if (req.Passengers == null || req.Passengers.Count == 0)
                return new OfflineBookingSaveResult { Success = false, Message = "At least one passenger is required." };

            // All passengers are checked before anything is saved. The first bad one stops the
            // save and is reported by its 1-based position, so the third entry is Passenger 3.
            for (int i = 0; i < req.Passengers.Count; i++)
            {
                var p = req.Passengers[i];
                if (string.IsNullOrWhiteSpace(p.FirstName))
                    return new OfflineBookingSaveResult { Success = false, Message = $"Passenger {i + 1}: First name is required." };
                // Only types Adult (0) to Infant (2) pass.
                if (p.PassengerType < (int)PassengerType.Adult || p.PassengerType > (int)PassengerType.Infant)
                    return new OfflineBookingSaveResult { Success = false, Message = $"Passenger {i + 1}: Type must be Adult, Child or Infant." };
            }

            try
            {
                // The affected row count from the repository goes into the success message, and 0
                // rows counts as a failure.
                int rows = await _repository.SavePassengers(req);
                if (rows <= 0)
                    return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
                return new OfflineBookingSaveResult { Success = true, BookingId = req.BookingId, Message = $"Saved {rows} passenger(s)." };
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SavePassengers (Offline Transfer) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }

        public async Task<OfflineBookingSaveResult> SaveMoreInfo(
            OfflineTransfersMoreInfoSaveRequest req, long currentUserId)
        {
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };
            // More info needs the header's id and an item code; nothing else in the request is
            // checked here.
            if (req.TransfersBookingId <= 0)
                return new OfflineBookingSaveResult { Success = false, Message = "Save the booking header before adding more info." };
            if (string.IsNullOrWhiteSpace(req.ItemCode))
                return new OfflineBookingSaveResult { Success = false, Message = "Item code is required (use the supplier reference if you have one)." };

            try
            {
                // The repository reports only success or failure, so the result carries back the
                // request's own booking id.
                bool ok = await _repository.SaveMoreInfo(req);
                if (!ok)
                    return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
                return new OfflineBookingSaveResult { Success = true, BookingId = req.TransfersBookingId, Message = "Saved more info." };
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SaveMoreInfo (Offline Transfer) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }
    }
}
