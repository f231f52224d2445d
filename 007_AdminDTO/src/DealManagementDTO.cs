/*
 * Describes airline deals in two shapes: a list row returned for display, and a request used to
 * insert or update one deal. The row adds display names, UserName, CreatedDate and
 * PassengerTypeValue. The request sends only ids and adds IsItCombinable, ValueIndicator and
 * ValueCode. Discount, Markup and AirlineDiscount are plain strings in both shapes.
 */
using System;

namespace Admin.DTO;

public class DealManagementRow
{
    public long DealId { get; set; }
    /// <summary>
    /// Strings here are declared without ? and have no initializer, so on a new instance they hold
    /// null until set.
    /// </summary>
    public string DealName { get; set; }
    public string DealCode { get; set; }
    public string ContractType { get; set; }
    public string AccountCode { get; set; }
    public string AirlineCode { get; set; }
    public string FlightNo { get; set; }
    public string Origin { get; set; }
    public string Destination { get; set; }
    public string BookingClass { get; set; }
    public string CabinType { get; set; }
    public string FOP { get; set; }
    public string OSI { get; set; }
    public string Discount { get; set; }
    public string Markup { get; set; }
    public string AirlineDiscount { get; set; }
    /// <summary>
    /// Booking and travel windows are nullable at both ends, and each end may be null on its own.
    /// </summary>
    public DateTime? BookingFrom { get; set; }
    public DateTime? BookingTo { get; set; }
    public DateTime? TravelFrom { get; set; }
    public DateTime? TravelTo { get; set; }
    public int IATABranchId { get; set; }
    public string IataBranchName { get; set; }
    /// <summary>
    /// AgencyId is an int in both deal types, while the general markup types use long.
    /// </summary>
    public int AgencyId { get; set; }
    public string AgencyName { get; set; }
    public int APIID { get; set; }
    public string APIName { get; set; }
    public int HapId { get; set; }
    public bool IsActive { get; set; }
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    public bool IsOneWay { get; set; }
    public bool IsRoundTrip { get; set; }
    public bool IsAdult { get; set; }
    public bool IsChild { get; set; }
    public bool IsInfant { get; set; }
    public bool IsEconomy { get; set; }
    public bool IsPremiumEconomy { get; set; }
    public bool IsBusinessClass { get; set; }
    public bool IsFirstClass { get; set; }
    public string UserName { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string DealDescription { get; set; }
    public string PassengerTypeValue { get; set; }
    public string SaleChanel { get; set; }
    public string FareType { get; set; }
}

/// <summary>
/// A new request starts as an active AgencyContract deal for adults in economy. Every other
/// passenger, cabin and trip flag starts false, and DealId starts at 0.
/// </summary>
public class SaveDealManagementRequest
{
    public long DealId { get; set; }
    public string DealName { get; set; }
    public string DealCode { get; set; }
    /// <summary>
    /// This is the default contract type, so a caller that leaves it unset sends this value rather
    /// than null.
    /// </summary>
    public string ContractType { get; set; } = "AgencyContract";
    public string AccountCode { get; set; }
    public string AirlineCode { get; set; }
    public string FlightNo { get; set; }
    public string Origin { get; set; }
    public string Destination { get; set; }
    public string BookingClass { get; set; }
    public string CabinType { get; set; }
    public string FOP { get; set; }
    public string OSI { get; set; }
    public string Discount { get; set; }
    public string Markup { get; set; }
    public string AirlineDiscount { get; set; }
    public DateTime? BookingFrom { get; set; }
    public DateTime? BookingTo { get; set; }
    public DateTime? TravelFrom { get; set; }
    public DateTime? TravelTo { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public int APIID { get; set; }
    public int HapId { get; set; }
    public bool IsActive { get; set; } = true;
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    public bool IsOneWay { get; set; }
    public bool IsRoundTrip { get; set; }
    public bool IsAdult { get; set; } = true;
    public bool IsChild { get; set; }
    public bool IsInfant { get; set; }
    public bool IsEconomy { get; set; } = true;
    public bool IsPremiumEconomy { get; set; }
    public bool IsBusinessClass { get; set; }
    public bool IsFirstClass { get; set; }
    public string DealDescription { get; set; }
    public string SaleChanel { get; set; }
    public string FareType { get; set; }
    /// <summary>
    /// These fields exist only on the request, and the list row carries nothing to fill them back
    /// from.
    /// </summary>
    public bool IsItCombinable { get; set; }
    public string ValueIndicator { get; set; }
    public string ValueCode { get; set; }
}
