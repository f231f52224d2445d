/*
 * Kinds of policy and note text attached to supplier content, numbered 1 to 16 with no gaps, each
 * carrying a Description for display. Zero is not a member, so an unset field holds an undefined
 * value.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum APIPolicyEnum
    {
        [Description("Contract Comment")]
        ContractComment = 1,
        [Description("Supplier Notes")]
        SupplierNotes = 2,
        [Description("Remarks")]
        Remarks = 3,
        [Description("Default Policy")]
        DefaultPolicy = 4,
        [Description("HotelNorms")]
        HotelNorms = 5,
        [Description("Tariff Notes")]
        TariffNotes = 6,
        [Description("Terms and Condition")]
        TermsandCondition = 7,
        /// <summary>
        /// The description "Info" differs from the member name Informations, so parsing by name and
        /// lookup by description need different strings.
        /// </summary>
        [Description("Info")]
        Informations = 8,
        [Description("Extra Notes")]
        ExtraNotes = 9,
        [Description("Price Package Breakdown")]
        PricePackBreakdown = 10,
        [Description("Book Options")]
        BookOptions = 11,
        [Description("Price Room Breakdown")]
        PriceRoomBreakdown = 12,
        [Description("Rate Comments")]
        RateComments = 13,
        /// <summary>
        /// The only lower-case member with an underscore; Enum.Parse needs the underscore form,
        /// while a description lookup needs the lower-case spaced text.
        /// </summary>
        [Description("cancellation penalty")]
        cancellation_penalty = 14,
        [Description("Payment Policy")]
        PaymentPolicy = 15,
        [Description("Room Information")]
        RoomInformation = 16
    }
}
