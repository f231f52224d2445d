/*
 * Moves general price markups between the back office and its data layer in three shapes: a list
 * row, a detail record for one markup, and a save request. The row and the detail pair each id
 * with its display name, while the request sends ids only. Markup amounts are strings in the two
 * read shapes. In the request they are doubles, each with its own percentage flag.
 */
using System;

namespace Admin.DTO {
  /// <summary>
  /// One row per markup in a listing. Beyond the detail fields it adds MarkupIdText, Date,
  /// MetaTypeName and UserName.
  /// </summary>
  public class GeneralMarkupListRow {
    public int MarkupIdText { get; set; }
    public long MarkupId { get; set; }
    public string? Name { get; set; }
    public DateTime? Date { get; set; }
    public int IATABranchId { get; set; }
    public string? BranchName { get; set; }
    public long AgencyId { get; set; }
    public string? AgencyName { get; set; }
    public int TransactionTypeId { get; set; }
    public string? PropType { get; set; }
    public int SubPropertyId { get; set; }
    public int APIId { get; set; }
    public string? APIName { get; set; }
    public int HapId { get; set; }
    public string? HapCredentialName { get; set; }
    /// <summary>
    /// These amounts are strings here, unlike the double-plus-percentage-flag pairs in
    /// SaveGeneralMarkupRequest, so a value read from a row can't be assigned to a request without
    /// parsing.
    /// </summary>
    public string? Markup { get; set; }
    public string? PerPersonMarkup { get; set; }
    public string? CabinType { get; set; }
    public string? BookingClass { get; set; }
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    public string? MetaTypeName { get; set; }
    public string? UserName { get; set; }
    public bool IsActive { get; set; }
  }

  public class GeneralMarkupDetail {
    public long MarkupId { get; set; }
    public string? Name { get; set; }
    public int IATABranchId { get; set; }
    public string? BranchName { get; set; }
    public long AgencyId { get; set; }
    public string? AgencyName { get; set; }
    public int TransactionTypeId { get; set; }
    public string? PropType { get; set; }
    public int SubPropertyId { get; set; }
    public int APIId { get; set; }
    public string? APIName { get; set; }
    public int HapId { get; set; }
    public string? HapCredentialName { get; set; }
    public string? Markup { get; set; }
    public string? PerPersonMarkup { get; set; }
    public string? CabinType { get; set; }
    public string? BookingClass { get; set; }
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    public bool IsActive { get; set; }
  }

  /// <summary>
  /// A freshly built request is active, treats all five amounts as percentages and presets the
  /// three tax labels, while MarkupId and every numeric value start at 0.
  /// </summary>
  public class SaveGeneralMarkupRequest {
    public long MarkupId { get; set; }
    public string? Name { get; set; }
    public int IATABranchId { get; set; }
    public long AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public int SubPropertyId { get; set; }
    public int APIId { get; set; }
    public int HapId { get; set; }
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    public string? CabinType { get; set; }
    public string? BookingClass { get; set; }
    public double NetMarkup { get; set; }
    public double PerPersonMarkup { get; set; }
    public bool IsDetailedView { get; set; }
    public double BaseFareVal { get; set; }
    public double TaxType1Val { get; set; }
    public double TaxType2Val { get; set; }
    public double TaxType3Val { get; set; }
    public bool IsActive { get; set; } = true;
    public bool NetMarkupIsPercentage { get; set; } = true;
    public bool PerPersonIsPercentage { get; set; } = true;
    public bool BaseFareIsPercentage { get; set; } = true;
    /// <summary>
    /// Default label for the first tax line. The second and third lines get their own default
    /// labels below, each with its own percentage flag, also true by default.
    /// </summary>
    public string? TaxType1Txt { get; set; } = "JN";
    public bool TaxType1IsPercentage { get; set; } = true;
    public string? TaxType2Txt { get; set; } = "WO";
    public bool TaxType2IsPercentage { get; set; } = true;
    public string? TaxType3Txt { get; set; } = "YQ";
    public bool TaxType3IsPercentage { get; set; } = true;
  }
}
