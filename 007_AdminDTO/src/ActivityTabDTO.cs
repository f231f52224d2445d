/*
 * Shapes the child records edited on an activity's tabs (additional info, prices, cancellation
 * rules, images, stop-sale windows and vehicle prices), each tied back to its activity by
 * IActivityMasterId, plus the result of saving a tab. Money values are decimal, so prices keep
 * exact decimal fractions. Every child record starts active through IsActive defaulting to true.
 */
using System;

namespace Admin.DTO
{
    public class ActivityAdditionalInfoDTO
    {
        public long IActivityAddInfoId { get; set; }
        public long IActivityMasterId { get; set; }
        public string? IActivityHeading { get; set; }
        public string? IActivityHeadingAr { get; set; }
        public string? IActivityAdditionalInfo { get; set; }
        public string? IActivityAdditionalInfoAr { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class ActivityPriceDTO
    {
        public long ActivityPriceId { get; set; }
        public long IActivityMasterId { get; set; }
        public int MinOccupancy { get; set; }
        public int MaxOccupancy { get; set; }
        /// <summary>
        /// IsPricePerPax sits beside both a BaseFare and separate adult, child and infant prices;
        /// the class stores all four regardless of the flag, and whoever prices a booking decides
        /// which ones to apply.
        /// </summary>
        public bool IsPricePerPax { get; set; }
        public decimal BaseFare { get; set; }
        public decimal AdultPrice { get; set; }
        public decimal ChildPrice { get; set; }
        public decimal InfantPrice { get; set; }
        /// <summary>
        /// Age bounds are decimal here, not int as in AgeRangeMasterDTO, so a bound such as 1.5 can
        /// be stored.
        /// </summary>
        public decimal ChildMinAge { get; set; }
        public decimal ChildMaxAge { get; set; }
        public decimal InfantMinAge { get; set; }
        public decimal InfantMaxAge { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class ActivityCancellationDTO
    {
        public long ActivityCancellationId { get; set; }
        public long IActivityMasterId { get; set; }
        /// <summary>
        /// Days is a string while RateType is an int; this class fixes neither their format nor
        /// their codes.
        /// </summary>
        public string? Days { get; set; }
        public string? Description { get; set; }
        public string? DescriptionAr { get; set; }
        public decimal CancellationRate { get; set; }
        public int RateType { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class ActivityImageDTO
    {
        public long ActivityImagesId { get; set; }
        public long IActivityMasterId { get; set; }
        public string? Name { get; set; }
        public string? NameAr { get; set; }
        public string? Image { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class ActivityStopSalesDTO
    {
        public long ActivityStopSalesId { get; set; }
        public long IActivityMasterId { get; set; }
        /// <summary>
        /// Both ends of the window are nullable, so a stop-sale row can exist with either date
        /// unset, and how an open end is read is left to the consumer.
        /// </summary>
        public DateTime? ActivityStopSalesFrom { get; set; }
        public DateTime? ActivityStopSalesTo { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class ActivityVehicleDTO
    {
        public long ActivityVehiclePriceId { get; set; }
        public long IActivityMasterId { get; set; }
        public int ServiceTypeId { get; set; }
        public long VehicleMasterId { get; set; }
        /// <summary>
        /// VehicleMasterName is held beside VehicleMasterId and is set separately from it.
        /// </summary>
        public string? VehicleMasterName { get; set; }
        public int VehicleCount { get; set; }
        public bool IsPricePerPax { get; set; }
        public decimal BaseFare { get; set; }
        public decimal AdultPrice { get; set; }
        public decimal ChildPrice { get; set; }
        public decimal InfantPrice { get; set; }
        public bool IsActive { get; set; } = true;
    }

    /// <summary>
    /// Has the same three members as ActivityMasterSaveResult but is a separate type, so one cannot
    /// be assigned to the other without copying fields.
    /// </summary>
    public class ActivityTabSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }
}
