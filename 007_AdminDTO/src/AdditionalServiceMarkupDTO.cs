/*
 * Additional service (meals, baggage, seat) markups: the list row (the saved values with branch,
 * agency and API names), the detail header (the saved values) with its seat rows, one seat row,
 * and the save request that InsertUpdateAdditionalServiceMarkup and the seat-row table parameter
 * take.
 */
namespace Admin.DTO;

/// <summary>
/// The list row carries the branch, agency and API names for display; AdditionalServiceMarkupDetail
/// drops those names and adds the seat rows instead.
/// </summary>
public class AdditionalServiceMarkupListRow
{
    public long AdditionalServiceMarkupID { get; set; }
    public int IATABranchID { get; set; }
    public string? BranchName { get; set; }
    public long AgencyID { get; set; }
    public string? AgencyName { get; set; }
    public int ApiID { get; set; }
    public string? APIName { get; set; }
    public string? AirlineCode { get; set; }
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    /// <summary>
    /// MealsMarkup and BaggageMarkup are doubles, each paired with an Is…Percentage flag; the
    /// number alone does not say whether it is a rate or an amount.
    /// </summary>
    public double MealsMarkup { get; set; }
    public bool IsMealsMarkupPercentage { get; set; }
    /// <summary>
    /// Seat markup has only its percentage flag at this level; the seat amounts live in per-seat
    /// rows, which the list row does not include.
    /// </summary>
    public bool IsSeatMarkupPercentage { get; set; }
    public double BaggageMarkup { get; set; }
    public bool IsBaggageMarkupPercentage { get; set; }
    public string? SalesChanel { get; set; }
    public bool IsActive { get; set; }
    public DateTime? ModifiedDate { get; set; }
}

public class AdditionalServiceMarkupDetail
{
    public long AdditionalServiceMarkupID { get; set; }
    public int IATABranchID { get; set; }
    public long AgencyID { get; set; }
    public int ApiID { get; set; }
    public string? AirlineCode { get; set; }
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    public double MealsMarkup { get; set; }
    public bool IsMealsMarkupPercentage { get; set; }
    public bool IsSeatMarkupPercentage { get; set; }
    public double BaggageMarkup { get; set; }
    public bool IsBaggageMarkupPercentage { get; set; }
    public string? SalesChanel { get; set; }
    public bool IsActive { get; set; }
    /// <summary>
    /// SeatDetails starts as an empty list, so a markup with no seat rows gives an empty list
    /// rather than null.
    /// </summary>
    public List<AdditionalServiceMarkupSeatRow> SeatDetails { get; set; } = new();
}

public class AdditionalServiceMarkupSeatRow
{
    /// <summary>
    /// Each seat row repeats its parent's AdditionalServiceMarkupID, which ties the row to its
    /// header when rows are handled on their own.
    /// </summary>
    public long AdditionalServiceMarkupID { get; set; }
    public string? Seat { get; set; }
    public double Markup { get; set; }
}

public class SaveAdditionalServiceMarkupRequest
{
    public long AdditionalServiceMarkupID { get; set; }
    public int IATABranchID { get; set; }
    public long AgencyID { get; set; }
    public int ApiID { get; set; }
    public string? AirlineCode { get; set; }
    public bool IsMetaSearch { get; set; }
    public double MealsMarkup { get; set; }
    public bool IsMealsMarkupPercentage { get; set; }
    public bool IsSeatMarkupPercentage { get; set; }
    public int MetaType { get; set; }
    public bool IsActive { get; set; }
    public double BaggageMarkup { get; set; }
    public bool IsBaggageMarkupPercentage { get; set; }
    /// <summary>
    /// This property is named SalesChanels, while the list row and detail use SalesChanel, so
    /// copying between them by property name does not pair these two and the value has to be mapped
    /// by hand.
    /// </summary>
    public string? SalesChanels { get; set; }
    public List<AdditionalServiceMarkupSeatRow> SeatDetails { get; set; } = new();
}
