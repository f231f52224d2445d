/*
 * Holds a bus stop record, a save request identical to it, the save result, and a lookups wrapper
 * that holds country options.
 */
using System.Collections.Generic;

namespace Admin.DTO
{
    public class BusStopDTO
    {
        public long BusStopId { get; set; }
        public string? BusStopCountryCode { get; set; }
        public string? BusStopCity { get; set; }
        public string? BusStopName { get; set; }
        public string? BusStopNameAr { get; set; }
        public string? BusCode { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class SaveBusStopRequest : BusStopDTO
    {
    }

    public class BusStopSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        /// <summary>
        /// This result names its key BusStopId rather than the Id used by most save results in
        /// these DTOs.
        /// </summary>
        public long BusStopId { get; set; }
    }

    public class BusStopLookupsDTO
    {
        /// <summary>
        /// Initialised to an empty list, so a new lookups object can be looped over or added to
        /// without a null check.
        /// </summary>
        public List<CountryOptionDTO> Countries { get; set; } = new List<CountryOptionDTO>();
    }
}
