/*
 * Flight service kinds; the first six all carry the Description "ResultPage", so the description
 * cannot tell them apart and only the member name or value can.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum FlightService
    {
        [Description("ResultPage")]
        FareRuleService = 1,
        [Description("ResultPage")]
        FlightInfoService = 2,
        [Description("ResultPage")]
        BaggageService = 3,
        [Description("ResultPage")]
        MealsService = 4,
        [Description("ResultPage")]
        LoyaltyPoint = 5,
        [Description("ResultPage")]
        SeatService = 6,
        [Description("AncillaryService")]
        AncillaryService = 7,
        [Description("CartRequest")]
        CartRequest = 8,
        [Description("FlexiFareRequest")]
        FlexiFareRequest = 9,
        /// <summary>
        /// Value jumps to 12; 10 and 11 are unused.
        /// </summary>
        [Description("RBDFareAvailability")]
        RBDFareAvailability = 12,
    }
}
