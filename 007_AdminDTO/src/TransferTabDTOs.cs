/*
 * Holds the rows edited on the tabs of one transfer contract: routes, prices per route and
 * vehicle, supplements, stop-sale periods, cancellation rules, images and waiting charges. Each
 * row links to its parent through ITransferMasterId, and every row type starts active because
 * IsActive defaults to true. TransferTabSaveResult is the shared reply after saving any of these
 * rows, carrying a success flag, a message and an Id.
 */
namespace Admin.DTO
{
    public class TransferRouteDTO
    {
        public long ITransferRouteId { get; set; }
        public long ITransferMasterId { get; set; }
        public string? RouteName { get; set; }
        public string? RouteCode { get; set; }
        public long FromCityId { get; set; }
        public long ToCityId { get; set; }
        public decimal DistanceKm { get; set; }
        public int Duration { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransferPriceDTO
    {
        public long ITransferPriceId { get; set; }
        public long ITransferMasterId { get; set; }
        public long ITransferRouteId { get; set; }
        public long VehicleMasterId { get; set; }
        public string? VehicleName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public decimal BaseFare { get; set; }
        public bool IsPricePerPax { get; set; }
        public decimal AdultPrice { get; set; }
        public decimal ChildPrice { get; set; }
        public decimal InfantPrice { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransferSupplementDTO
    {
        public long ITransferSupplementId { get; set; }
        public long ITransferMasterId { get; set; }
        public string? SupplementName { get; set; }
        public string? SupplementNameAr { get; set; }
        public decimal Amount { get; set; }
        public int RateType { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransferStopSalesDTO
    {
        public long ITransferStopSalesId { get; set; }
        public long ITransferMasterId { get; set; }
        /// <summary>
        /// Both bounds are nullable, so a stop-sale period may arrive with one end or neither end
        /// set, and nothing in this type checks that FromDate comes before ToDate.
        /// </summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransferCancellationDTO
    {
        public long ITransferCancellationId { get; set; }
        public long ITransferMasterId { get; set; }
        public int Days { get; set; }
        public string? Description { get; set; }
        public string? DescriptionAr { get; set; }
        public decimal CancellationRate { get; set; }
        public int RateType { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransferImageDTO
    {
        public long ITransferImagesId { get; set; }
        public long ITransferMasterId { get; set; }
        public string? Name { get; set; }
        public string? NameAr { get; set; }
        public string? Image { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransferWaitingChargeDTO
    {
        public long ITransferWaitingChargeId { get; set; }
        public long ITransferMasterId { get; set; }
        public int FromMinutes { get; set; }
        public int ToMinutes { get; set; }
        public decimal Charge { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TransferTabSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }
}
