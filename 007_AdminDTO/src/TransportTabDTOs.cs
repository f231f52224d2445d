/*
 * Defines the per-contract rows edited on a transport contract's tabs: cancellation fare rules,
 * modalities with stock and baggage allowances, stop-sale periods, fare prices and itineraries
 * with their legs. Every row links to the master through TransportMasterId. Stop-sales and prices
 * also point at a modality through TransportModalityId and carry TransportModalityText alongside
 * that id. An itinerary owns a list of detail legs, and each leg refers back to it through
 * TransportIternaryId. TabSaveResult is the common reply after saving any tab, holding a success
 * flag, a message and an Id.
 */
namespace Admin.DTO
{
    public class TransportCancellationDTO
    {
        public long TransportCancellationId { get; set; }
        public long TransportMasterId { get; set; }
        public string? FareRule { get; set; }
        public int FareType { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransportModalityDTO
    {
        public long TransportModalityId { get; set; }
        public long TransportMasterId { get; set; }
        public string? Name { get; set; }
        public string? NameAr { get; set; }
        public string? ModalityCode { get; set; }
        public string? CabinClass { get; set; }
        public int Stock { get; set; }
        public string? CheckInBaggageAllow { get; set; }
        public int CheckInBaggageType { get; set; }
        public int CabinBaggageType { get; set; }
        public string? CabinBaggageAllow { get; set; }
        public bool OnRequest { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransportStopSalesDTO
    {
        public long TransportStopSalesId { get; set; }
        public long TransportMasterId { get; set; }
        public long TransportModalityId { get; set; }
        public string? TransportModalityText { get; set; }
        /// <summary>
        /// These bounds are non-nullable, unlike the transfer stop-sale dates, so an unset period
        /// holds DateTime.MinValue at both ends.
        /// </summary>
        public DateTime StopSalesFrom { get; set; }
        public DateTime StopSalesTo { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransportPriceDTO
    {
        public long TransportPriceId { get; set; }
        public long TransportMasterId { get; set; }
        public long TransportModalityId { get; set; }
        public string? TransportModalityText { get; set; }
        public DateTime PricesFromdate { get; set; }
        public DateTime PricesTodate { get; set; }
        public string? OperationalDays { get; set; }
        /// <summary>
        /// IsBulkBooking sits beside both the bulk fare pair and the adult, child and infant fare
        /// pairs. Every amount defaults to 0, so an unused fare arrives as zero rather than null.
        /// </summary>
        public bool IsBulkBooking { get; set; }
        public decimal BulkBookBaseFare { get; set; }
        public decimal BulkBookTax { get; set; }
        public decimal AdultBaseFare { get; set; }
        public decimal AdultTax { get; set; }
        public decimal ChildBaseFare { get; set; }
        public decimal ChildTax { get; set; }
        /// <summary>
        /// The child and infant age limits are separate min and max integers that default to 0, and
        /// nothing in this type checks that a min does not exceed its max or that the two bands do
        /// not overlap.
        /// </summary>
        public int ChildAgeRangeMin { get; set; }
        public int ChildAgeRangeMax { get; set; }
        public decimal InfantBaseFare { get; set; }
        public decimal InfantTax { get; set; }
        public int InfantAgeRangeMin { get; set; }
        public int InfantAgeRangeMax { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransportItineraryDetailDTO
    {
        public long TransportItineraryDetailsId { get; set; }
        public long TransportIternaryId { get; set; }
        public string? Airline { get; set; }
        public string? FlightNo { get; set; }
        public string? FlightClass { get; set; }
        public int TravelDirectionType { get; set; }
        /// <summary>
        /// Each duration and time is an int paired with a matching ...Second int, and both default
        /// to 0.
        /// </summary>
        public int Duration { get; set; }
        public int DurationSecond { get; set; }
        public int JourneyGroup { get; set; }
        public int PlusDays { get; set; }
        public string? DepAirport { get; set; }
        public string? ArrAirport { get; set; }
        public string? DepStation { get; set; }
        public string? ArrStation { get; set; }
        /// <summary>
        /// Only the leg dates are nullable; the times beside them are plain ints, so a leg can
        /// carry times with no dates.
        /// </summary>
        public DateTime? ItineraryDepartureDate { get; set; }
        public DateTime? ItineraryArrivalDate { get; set; }
        public int DepartureTime { get; set; }
        public int DepartureTimeSecond { get; set; }
        public int ArrivalTime { get; set; }
        public int ArrivalTimeSecond { get; set; }
        public string? DepTerminal { get; set; }
        public string? ArrivalTerminal { get; set; }
    }

    public class TransportItineraryDTO
    {
        public long TransportIternaryId { get; set; }
        public long TransportMasterId { get; set; }
        public int TransportTravelType { get; set; }
        public int ItinararyStock { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string? DepartureLocation { get; set; }
        public string? ArrivalLocation { get; set; }
        public string? Models { get; set; }
        public string? NumService { get; set; }
        public string? AirlinePNR { get; set; }
        public string? JourneryDepAirport { get; set; }
        public string? JourneryArrAirport { get; set; }
        public bool IsActive { get; set; } = true;
        /// <summary>
        /// Starts as an empty list, so legs can be added or iterated without a null check.
        /// </summary>
        public List<TransportItineraryDetailDTO> TransportItineraryDetails { get; set; } = new();
    }

    public class TabSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }
}
