/*
 * Validates offline flight bookings and stores them in three parts. SaveHeader creates or updates
 * the booking and returns its id. SavePassengers and SaveItinerary then attach passengers and
 * flight segments to that id, and each refuses to run without a positive one. ListOfflineBookings
 * applies a default window of the 30 days ending today and puts reversed bounds in order. Each
 * save reports only the first failed check, naming the 1-based row for list entries. Any
 * repository failure or exception becomes "Save failed." with a logged warning.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Microsoft.Extensions.Logging;

namespace Admin.Services.OfflineFlightBooking
{
    public class OfflineFlightBookingService : IOfflineFlightBookingService
    {
        private readonly Admin.Repository.OfflineFlightBooking.IOfflineFlightBookingRepository _repository;
        private readonly Microsoft.Extensions.Logging.ILogger<OfflineFlightBookingService> _logger;

        public OfflineFlightBookingService(
            Admin.Repository.OfflineFlightBooking.IOfflineFlightBookingRepository repository,
            Microsoft.Extensions.Logging.ILogger<OfflineFlightBookingService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public async Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId)
        {
            // A missing end date becomes today, and a missing start date becomes 30 days before
            // it. The end date must be resolved first.
            if (toDate == DateTime.MinValue) toDate = DateTime.Today;
            if (fromDate == DateTime.MinValue) fromDate = toDate.AddDays(-30);
            // Reversed bounds are swapped, so the repository always receives fromDate <= toDate.
            if (fromDate > toDate) { var tmp = toDate; toDate = fromDate; fromDate = tmp; }
            return await _repository.ListOfflineBookings(fromDate, toDate, employee, iataBranchId, agencyId);
        }

        public async Task<OfflineBookingSaveResult> SaveHeader(OfflineFlightBookingSaveRequest req, long currentUserId, string currentUserName)
        {
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };
            // The header checks run in order: supplier PNR, departure code, arrival code, trip
            // date, then status. Only the first missing item is reported. The codes are checked
            // only for being non-blank.
            if (string.IsNullOrWhiteSpace(req.SupplierPNR)) return new OfflineBookingSaveResult { Success = false, Message = "Supplier PNR is required." };
            if (string.IsNullOrWhiteSpace(req.StartPoint)) return new OfflineBookingSaveResult { Success = false, Message = "Departure airport code is required." };
            if (string.IsNullOrWhiteSpace(req.EndPoint)) return new OfflineBookingSaveResult { Success = false, Message = "Arrival airport code is required." };
            if (req.TripDate == default(DateTime)) return new OfflineBookingSaveResult { Success = false, Message = "Trip date is required." };
            // Only BookingStatus values 1 and 3 pass, and the message names them Booked and
            // Ticketed. Any other value is rejected, including 0 from an unset field.
            if (req.BookingStatus != (int)TransactionStatus.Booked && req.BookingStatus != (int)TransactionStatus.Ticketed)
                return new OfflineBookingSaveResult { Success = false, Message = "Booking status must be Booked or Ticketed." };

            // The saver name falls back to the numeric user id when the user name is null or
            // blank.
            string by = string.IsNullOrWhiteSpace(currentUserName) ? currentUserId.ToString() : currentUserName;
            try
            {
                long id = await _repository.SaveHeader(req, by);
                // Zero or less from the repository counts as failure. The created or updated
                // wording depends on the request's FlightBookingId.
                if (id <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
                return new OfflineBookingSaveResult
                {
                    Success = true,
                    BookingId = id,
                    Message = req.FlightBookingId > 0 ? "Offline flight booking updated." : "Offline flight booking created."
                };
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SaveHeader (Offline Flight) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }

        public async Task<OfflineBookingSaveResult> SavePassengers(OfflineBookingPassengersSaveRequest req, long currentUserId)
        {
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };
            // A BookingId of zero or less means there is no header to attach passengers to, so the
            // repository is never called.
            if (req.BookingId <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save the booking header before adding passengers." };
            if (req.Passengers == null || req.Passengers.Count == 0)
                return new OfflineBookingSaveResult { Success = false, Message = "At least one passenger is required." };
            // Each passenger needs a non-blank first name and a PassengerType from 0 to 2. For
            // example, if the second entry has type 3, the method returns "Passenger 2: ..." and
            // the later entries are never checked.
            for (int i = 0; i < req.Passengers.Count; i++)
            {
                var r = req.Passengers[i];
                if (string.IsNullOrWhiteSpace(r.FirstName))
                    return new OfflineBookingSaveResult { Success = false, Message = $"Passenger {i + 1}: First name is required." };
                if (r.PassengerType < (int)PassengerType.Adult || r.PassengerType > (int)PassengerType.Infant)
                    return new OfflineBookingSaveResult { Success = false, Message = $"Passenger {i + 1}: Type must be Adult, Child or Infant." };
            }

            try
            {
                int count = await _repository.SavePassengers(req);
                // The repository's count drives both the failure test (zero or less) and the
                // number quoted in the message.
                if (count <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
                return new OfflineBookingSaveResult
                {
                    Success = true,
                    BookingId = req.BookingId,
                    Message = $"Saved {count} passenger(s)."
                };
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SavePassengers (Offline Flight) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }

        public async Task<OfflineBookingSaveResult> SaveItinerary(OfflineFlightItinerarySaveRequest req, long currentUserId)
        {
            if (req == null) return new OfflineBookingSaveResult { Success = false, Message = "Request is required." };
            // Segments are keyed by FlightBookingId here, whereas passengers use BookingId. Zero
            // or less stops the save before any segment is checked.
            if (req.FlightBookingId <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save the booking header before adding segments." };
            if (req.Segments == null || req.Segments.Count == 0)
                return new OfflineBookingSaveResult { Success = false, Message = "At least one segment is required." };

            // Each segment needs an airline code, a flight number, both endpoints and both dates.
            // The checks stop at the first failing field of the first failing segment. Dates are
            // only tested for being set; they are not compared with each other.
            for (int i = 0; i < req.Segments.Count; i++)
            {
                var s = req.Segments[i];
                if (string.IsNullOrWhiteSpace(s.FlightCode))
                    return new OfflineBookingSaveResult { Success = false, Message = $"Segment {i + 1}: Airline code is required." };
                if (string.IsNullOrWhiteSpace(s.FlightNumber))
                    return new OfflineBookingSaveResult { Success = false, Message = $"Segment {i + 1}: Flight number is required." };
                if (string.IsNullOrWhiteSpace(s.StartPoint) || string.IsNullOrWhiteSpace(s.EndPoint))
                    return new OfflineBookingSaveResult { Success = false, Message = $"Segment {i + 1}: Origin / destination is required." };
                if (s.StartDate == default(DateTime) || s.EndDate == default(DateTime))
                    return new OfflineBookingSaveResult { Success = false, Message = $"Segment {i + 1}: Departure / arrival dates are required." };
            }

            try
            {
                int count = await _repository.SaveItinerary(req);
                // The result carries FlightBookingId as its BookingId. The message quotes the
                // repository's count of saved segments.
                if (count <= 0) return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
                return new OfflineBookingSaveResult
                {
                    Success = true,
                    BookingId = req.FlightBookingId,
                    Message = $"Saved {count} segment(s)."
                };
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller gets only the generic
                // message.
                _logger.LogWarning(ex, "SaveItinerary (Offline Flight) failed");
                return new OfflineBookingSaveResult { Success = false, Message = "Save failed." };
            }
        }
    }
}
