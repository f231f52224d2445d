/*
 * Shapes a destination-wise discount for listing, viewing and saving: a grid row, a full detail
 * record, and an insert/update request, with the same fields and types as the destination markup
 * shapes. The row and the detail carry display names next to ids. The request carries ids only,
 * plus SubTransactionTypeId, SearchModuleType and a criteria id list. Money caps and minimums are
 * decimals, discount amounts are strings, and date windows are nullable pairs. The detail's
 * IsDomestic and LsCriterias are named and typed differently from the request's IsDomesticOrIn and
 * CriteriaIds.
 */
using System;
using System.Collections.Generic;

namespace Admin.DTO;

// =============================================================================
// LIST ROW
// =============================================================================
public class DestinationWiseDiscountListRow
{
    /// <summary>
    /// Ids are ints in this row, including MarkupIdText. Each appears beside its display text, such
    /// as BranchName, APIName or AgencyName.
    /// </summary>
    public int    MarkupIdText              { get; set; }
    public int    DiscountId                { get; set; }
    public string? Name                     { get; set; }
    public int    IATABranchId              { get; set; }
    public string? BranchName               { get; set; }
    public int    APIId                     { get; set; }
    public string? APICode                  { get; set; }
    public string? APIName                  { get; set; }
    public string? Discount                 { get; set; }
    public string? TotalDiscount            { get; set; }
    public DateTime? Date                   { get; set; }
    public string? DestinationCode          { get; set; }
    public string? OriginCode               { get; set; }
    public bool   IsActive                  { get; set; }
    public int    TransactionTypeId         { get; set; }
    public string? TransactionType          { get; set; }
    public string? BookingClass             { get; set; }
    public string? CabinType                { get; set; }
    public string? PreferredAirlines        { get; set; }
    public string? AirlineCode              { get; set; }
    public string? SearchType               { get; set; }
    public bool   IsMetaSearch              { get; set; }
    /// <summary>
    /// MetaType is nullable only in the row; the detail and the request declare it as int, so a
    /// null here needs a fallback when copied into them.
    /// </summary>
    public int?   MetaType                  { get; set; }
    public int    AgencyId                  { get; set; }
    public string? AgencyName               { get; set; }
    public string? HapCredentialName        { get; set; }
    public bool   IsAllCountrySource        { get; set; }
    public bool   IsAllCountryDestination   { get; set; }
    public string? UserName                 { get; set; }
    /// <summary>
    /// CurrencyCode, PriceRangeDiscount and RBDsRange exist only on the row, as strings with no
    /// counterpart in the detail or the request.
    /// </summary>
    public string? CurrencyCode             { get; set; }
    public string? PriceRangeDiscount       { get; set; }
    public string? RBDsRange                { get; set; }
}

// =============================================================================
// DETAIL
// =============================================================================
public class DestinationWiseDiscountDetail
{
    public int      DiscountId                      { get; set; }
    /// <summary>
    /// Name is non-nullable by declaration, yet it is null on a new instance until assigned,
    /// because of the null! initializer.
    /// </summary>
    public string   Name                            { get; set; } = null!;
    public int      AgencyId                        { get; set; }
    public string?  AgencyName                      { get; set; }
    public string?  BranchName                      { get; set; }
    public int      IATABranchId                    { get; set; }
    public int      APIId                           { get; set; }
    public string?  APICode                         { get; set; }
    public string?  APIName                         { get; set; }
    public string?  Discount                        { get; set; }
    public string?  TotalDiscount                   { get; set; }
    public DateTime? Date                           { get; set; }
    public string?  DestinationCode                 { get; set; }
    public string?  OriginCode                      { get; set; }
    public string?  BookingClass                    { get; set; }
    public int      TransactionTypeId               { get; set; }
    public string?  CabinType                       { get; set; }
    public string?  SearchType                      { get; set; }
    /// <summary>
    /// Both exclusion flags are plain bools and read false when not supplied.
    /// </summary>
    public bool     ExcludeGeneralDiscount          { get; set; }
    public bool     ExcludeSupplierwiseDiscount     { get; set; }
    public int      HapId                           { get; set; }
    public int      MetaType                        { get; set; }
    public bool     IsActive                        { get; set; }
    public bool     IsMetaSearch                    { get; set; }
    public string?  AirlineCode                     { get; set; }
    public string?  SourceCountry                   { get; set; }
    public string?  DestCountry                     { get; set; }
    /// <summary>
    /// Source and destination each have an all-airport flag and an excluded flag, plus all-country
    /// flags further down, and all of them default to false.
    /// </summary>
    public bool     IsSourceAllAirport              { get; set; }
    public bool     IsDestAllAirport                { get; set; }
    public bool     IsDestExcluded                  { get; set; }
    public bool     IsSourceExcluded                { get; set; }
    public string?  PreferredAirlines               { get; set; }
    public bool     ApplyTotalAmount                { get; set; }
    public bool     IsAllCountrySource              { get; set; }
    public bool     IsAllCountryDestination         { get; set; }
    /// <summary>
    /// Both dates of each window are nullable, so a window may have either end null, or both.
    /// </summary>
    public DateTime? DiscountApplicableFrom         { get; set; }
    public DateTime? DiscountApplicableTo           { get; set; }
    public DateTime? TravelDateFrom                 { get; set; }
    public DateTime? TravelDateTo                   { get; set; }
    /// <summary>
    /// A long count with default 0. If it is minutes, as the name says, 60 is one hour and 1440 is
    /// a day.
    /// </summary>
    public long     TravelBookingDateDiffinMins     { get; set; }
    /// <summary>
    /// Decimal amounts default to 0, so an unset cap or minimum and an explicit 0 arrive identical.
    /// </summary>
    public decimal  MaxApplicableDiscount           { get; set; }
    public decimal  MaxApplicablePerPersonDiscount  { get; set; }
    public decimal  MinTransactionAmount            { get; set; }
    public decimal  MinTransactionPerRoomNightAmount { get; set; }
    public string?  SalesChanel                     { get; set; }
    public string?  SalesGroup                      { get; set; }
    /// <summary>
    /// This is a string rather than a bool, and it is named IsDomesticOrIn on the request, so
    /// name-based copying skips it.
    /// </summary>
    public string?  IsDomestic                      { get; set; }
    public string?  PaxType                         { get; set; }
    public bool     IsPromotion                     { get; set; }
    public string?  PromotionText                   { get; set; }
    public string?  DestAirport                     { get; set; }
    /// <summary>
    /// One string holds the criteria here, while the request instead expects a List&lt;int&gt; of
    /// ids. Turning one into the other is left to the caller.
    /// </summary>
    public string?  LsCriterias                     { get; set; }
}

// =============================================================================
// INSERT / UPDATE REQUEST
// =============================================================================
public class SaveDestinationWiseDiscountRequest
{
    /// <summary>
    /// DiscountId is an int, matching the type MarkupSaveResult hands back after a save.
    /// </summary>
    public int      DiscountId                      { get; set; }
    /// <summary>
    /// Same null! initializer as in the detail, so the value is null until assigned.
    /// </summary>
    public string   Name                            { get; set; } = null!;
    public int      IATABranchId                    { get; set; }
    public int      AgencyId                        { get; set; }
    public int      APIId                           { get; set; }
    public int      HapId                           { get; set; }
    public int      TransactionTypeId               { get; set; }
    /// <summary>
    /// This field is present only on the request, so there is no detail field to prefill it when
    /// editing.
    /// </summary>
    public int      SubTransactionTypeId            { get; set; }
    public int      MetaType                        { get; set; }
    public string?  SearchType                      { get; set; }
    /// <summary>
    /// This is the only true default here; all other flags start false and numbers at 0.
    /// </summary>
    public bool     IsActive                        { get; set; } = true;
    public bool     IsMetaSearch                    { get; set; }
    public string?  OriginCode                      { get; set; }
    public string?  DestinationCode                 { get; set; }
    public string?  SourceCountry                   { get; set; }
    public string?  DestCountry                     { get; set; }
    public bool     IsAllCountrySource              { get; set; }
    public bool     IsAllCountryDestination         { get; set; }
    public bool     IsSourceExcluded                { get; set; }
    public bool     IsDestExcluded                  { get; set; }
    public bool     IsSourceAllAirport              { get; set; }
    public bool     IsDestAllAirport                { get; set; }
    public string?  BookingClass                    { get; set; }
    public string?  CabinType                       { get; set; }
    public string?  PreferredAirlines               { get; set; }
    public string?  AirlineCode                     { get; set; }
    public string?  Discount                        { get; set; }
    public string?  TotalDiscount                   { get; set; }
    public bool     ApplyTotalAmount                { get; set; }
    public bool     ExcludeGeneralDiscount          { get; set; }
    public bool     ExcludeSupplierwiseDiscount     { get; set; }
    public DateTime? DiscountApplicableFrom         { get; set; }
    public DateTime? DiscountApplicableTo           { get; set; }
    public DateTime? TravelDateFrom                 { get; set; }
    public DateTime? TravelDateTo                   { get; set; }
    public long     TravelBookingDateDiffinMins     { get; set; }
    public decimal  MaxApplicableDiscount           { get; set; }
    public decimal  MaxApplicablePerPersonDiscount  { get; set; }
    public decimal  MinTransactionAmount            { get; set; }
    public decimal  MinTransactionPerRoomNightAmount { get; set; }
    public string?  SalesChanel                     { get; set; }
    public string?  SalesGroup                      { get; set; }
    /// <summary>
    /// Receives the detail's IsDomestic value under a different name, and both are strings.
    /// </summary>
    public string?  IsDomesticOrIn                  { get; set; }
    public string?  PaxType                         { get; set; }
    public bool     IsPromotion                     { get; set; }
    public string?  PromotionText                   { get; set; }
    public string?  DestAirport                     { get; set; }
    /// <summary>
    /// A request-only string with no detail counterpart, like SubTransactionTypeId.
    /// </summary>
    public string?  SearchModuleType                { get; set; }
    /// <summary>
    /// Initialized to an empty list, so a new request starts with a non-null list and ids can be
    /// added directly.
    /// </summary>
    public List<int> CriteriaIds                    { get; set; } = new();
}
