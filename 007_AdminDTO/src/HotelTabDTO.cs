/*
 * Shapes the records edited on a hotel's tabs and the option rows that feed their pickers. Rooms,
 * images, seasons, cancellations, meal plans, stop-sales, pax age ranges and offers each carry
 * IHotelMasterId back to the hotel. Seasons own their date ranges, meal plans own their child
 * rates and offers own their rate details as nested lists, and each nested row repeats its
 * parent's key. Cancellations and offers refer to a season and a season date only by id.
 */
using System;
using System.Collections.Generic;

namespace Admin.DTO
{
    public class HotelRoomDTO
    {
        public long IHotelRoomsId { get; set; }
        public long IHotelMasterId { get; set; }
        public string? IHotelRoomName { get; set; }
        public string? IHotelRoomNameAr { get; set; }
        public string? IHotelRoomSize { get; set; }
        /// <summary>
        /// RoomDistributionList and RoomAmenitiesList are plain strings despite the List suffix,
        /// and this class does no splitting of them.
        /// </summary>
        public long IHotelRoomStock { get; set; }
        public string? RoomDistributionList { get; set; }
        public string? RoomAmenitiesList { get; set; }
        /// <summary>
        /// The validity dates are non-nullable DateTime, so on a room that was never filled both
        /// read DateTime.MinValue rather than null.
        /// </summary>
        public DateTime HotelRoomSalesValidityFrom { get; set; }
        public DateTime HotelRoomSalesValidityTo { get; set; }
        public string? HotelRoomDescription { get; set; }
        public string? HotelRoomDescriptionAr { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class HotelImageDTO
    {
        public long HotelImagesId { get; set; }
        public long IHotelMasterId { get; set; }
        /// <summary>
        /// IHotelRoomsImg is a long held beside the hotel id, and this image record has no IsActive
        /// flag, unlike the other hotel records here.
        /// </summary>
        public long IHotelRoomsImg { get; set; }
        public string? Name { get; set; }
        public string? NameAr { get; set; }
        public string? Image { get; set; }
        public bool IsDirectImageUrl { get; set; }
    }

    public class HotelSeasonDateDTO
    {
        public long HotelSeasonDateId { get; set; }
        /// <summary>
        /// Each date range repeats its season's IHotelSeasonId, and its dates are non-nullable, so
        /// an unset range reads DateTime.MinValue at both ends.
        /// </summary>
        public long IHotelSeasonId { get; set; }
        public DateTime HotelSeasonFrom { get; set; }
        public DateTime HotelSeasonTo { get; set; }
    }

    public class HotelSeasonDTO
    {
        public long IHotelSeasonId { get; set; }
        public long IHotelMasterId { get; set; }
        public string? HotelSeasonName { get; set; }
        public string? HotelSeasonNameAr { get; set; }
        public string? SeasonOperationalDays { get; set; }
        public bool IsActive { get; set; } = true;
        /// <summary>
        /// Starts as an empty list, so code can loop over or add ranges on a new season without a
        /// null check.
        /// </summary>
        public List<HotelSeasonDateDTO> HotelSeasonDates { get; set; } = new List<HotelSeasonDateDTO>();
    }

    public class HotelCancellationDTO
    {
        public long IHotelCancellationId { get; set; }
        public long IHotelMasterId { get; set; }
        /// <summary>
        /// IHotelRoomsCancel is a string while the season and season-date ids are longs, and the
        /// rate type is a string here where ActivityCancellationDTO uses an int.
        /// </summary>
        public string? IHotelRoomsCancel { get; set; }
        public long IHotelSeasonId { get; set; }
        public long IHotelSeasonDateId { get; set; }
        public int IHotelDays { get; set; }
        public string? IHotelCancelDescription { get; set; }
        public string? IHotelCancelDescriptionAr { get; set; }
        public decimal IHotelCancelRate { get; set; }
        public string? IHotelCancelRateType { get; set; }
        /// <summary>
        /// These dates are nullable, unlike the season dates, and CancelTime is kept as text rather
        /// than as a time type.
        /// </summary>
        public DateTime? IHotelCancellationFromDate { get; set; }
        public DateTime? IHotelCancellationToDate { get; set; }
        public string? CancelTime { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class HotelMealPlanChildRateDTO
    {
        public long HotelMealPlanDetailsId { get; set; }
        /// <summary>
        /// Carries IDHotelContractPaxAgeLimit, the same name and type as the key of
        /// HotelPaxAgeRangeDTO, beside a decimal price.
        /// </summary>
        public long IDHotelContractPaxAgeLimit { get; set; }
        public decimal Price { get; set; }
    }

    public class HotelMealPlanDTO
    {
        public long IHotelMealPlansId { get; set; }
        public long IHotelMasterId { get; set; }
        public int MealPlanTypeMasterId { get; set; }
        public string? MealPlansName { get; set; }
        public string? MealPlansNameAr { get; set; }
        public decimal AdultMealPrice { get; set; }
        /// <summary>
        /// The plan holds a single ChildMealPrice and also a ChildRates list; it stores both and
        /// derives neither from the other.
        /// </summary>
        public decimal ChildMealPrice { get; set; }
        public bool IsActive { get; set; } = true;
        /// <summary>
        /// Starts empty, so child rates can be added to a new meal plan directly.
        /// </summary>
        public List<HotelMealPlanChildRateDTO> ChildRates { get; set; } = new List<HotelMealPlanChildRateDTO>();
    }

    public class HotelSalesStopDTO
    {
        public long HotelStopSalesId { get; set; }
        public long IHotelMasterId { get; set; }
        /// <summary>
        /// IHotelRooms is a long with IHotelRoomsName set separately beside it, and unlike the
        /// activity stop-sales both dates here are non-nullable.
        /// </summary>
        public long IHotelRooms { get; set; }
        public string? IHotelRoomsName { get; set; }
        public DateTime HotelStopSalesFrom { get; set; }
        public DateTime HotelStopSalesTo { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class HotelPaxAgeRangeDTO
    {
        public long IDHotelContractPaxAgeLimit { get; set; }
        public long IHotelMasterId { get; set; }
        public int MinAge { get; set; }
        public int MaxAge { get; set; }
        /// <summary>
        /// PassengerType defaults to 1, so a new range carries that value unless set; this class
        /// does not define what each value means.
        /// </summary>
        public int PassengerType { get; set; } = 1;
        public bool IsActive { get; set; } = true;
    }

    public class HotelRateDetailDTO
    {
        public long HotelRateDetailsId { get; set; }
        public long IHotelOfferId { get; set; }
        /// <summary>
        /// RoomName is a long while RoomNameText holds the text, and HotelMealPlanIds is a single
        /// string rather than a list, so this class does no splitting of it.
        /// </summary>
        public long RoomName { get; set; }
        public string? RoomNameText { get; set; }
        public string? HotelMealPlanIds { get; set; }
        public decimal Price { get; set; }
        public int MinPax { get; set; }
        public int MaxPax { get; set; }
        public decimal AdultExtraBedRate { get; set; }
        public decimal ChildExtraBedRate { get; set; }
    }

    public class HotelOfferDTO
    {
        public long IHotelOfferId { get; set; }
        public long IHotelMasterId { get; set; }
        /// <summary>
        /// The offer names its season key HotelSeasonId, whereas HotelSeasonDTO and
        /// HotelCancellationDTO call theirs IHotelSeasonId, so code that matches fields by name
        /// will not pair them.
        /// </summary>
        public long HotelSeasonId { get; set; }
        public long IHotelSeasonDateId { get; set; }
        public string? OfferName { get; set; }
        public string? OfferNameAr { get; set; }
        public string? ApplicationDays { get; set; }
        public bool IsActive { get; set; } = true;
        /// <summary>
        /// Starts empty so rate details can be added to a new offer directly, each one repeating
        /// IHotelOfferId.
        /// </summary>
        public List<HotelRateDetailDTO> RateDetails { get; set; } = new List<HotelRateDetailDTO>();
    }

    public class HotelTabSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }

    /// <summary>
    /// Like the option types after it, this pairs one id with one display name under the same
    /// property names as the full DTO above, and carries nothing else.
    /// </summary>
    public class HotelMealPlanTypeOption
    {
        public int MealPlanTypeMasterId { get; set; }
        public string? MealPlanTypeName { get; set; }
    }

    public class HotelRoomOption
    {
        public long IHotelRoomsId { get; set; }
        public string? IHotelRoomName { get; set; }
    }

    public class HotelSeasonOption
    {
        public long IHotelSeasonId { get; set; }
        public string? HotelSeasonName { get; set; }
    }

    public class HotelSeasonDateOption
    {
        public long HotelSeasonDateId { get; set; }
        /// <summary>
        /// Holds a single string in place of the two DateTime values of HotelSeasonDateDTO.
        /// </summary>
        public string? HotelSeasonDateText { get; set; }
    }

    public class HotelMealPlanOption
    {
        public long IHotelMealPlansId { get; set; }
        public string? MealPlansName { get; set; }
    }
}
