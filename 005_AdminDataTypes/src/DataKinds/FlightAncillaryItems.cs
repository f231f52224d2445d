/*
 * Flight ancillary item codes numbered 1 to 14 without gaps, each with a Description giving its
 * display label. Values are consecutive integers, not bit flags, so a combined item needs a member
 * of its own.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum FlightAncillaryItems
    {
        [Description("Fare rules")]
        FR = 1,
        [Description("Branded Fare")]
        BF = 2,
        [Description("Baggage-Free")]
        BGF = 3,
        [Description("Baggage-Paid")]
        BGP = 4,
        [Description("Meals-Free")]
        MLF = 5,
        [Description("Meals-Paid")]
        MLP = 6,
        [Description("Seat-Free")]
        STF = 7,
        [Description("Seat-Paid")]
        STP = 8,
        [Description("Others")]
        OT = 9,
        /// <summary>
        /// A combined entry with its own value 10; OR-ing BGP (4) and MLP (6) gives 6, not this
        /// member.
        /// </summary>
        [Description("Baggage(P) Meal(P)")]
        BGPMLP = 10,
        [Description("SpecialServiceRequest")]
        SSR = 11,
        [Description("AirScheduleAvailability")]
        ASA = 12,
        [Description("RBDFareRequest")]
        RBD = 13,
        [Description("CabinBaggage-Paid")]
        BGCP = 14
    }
}
