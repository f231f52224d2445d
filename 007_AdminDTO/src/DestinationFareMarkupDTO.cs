/*
 * Defines the destination markup rule in three shapes: a list row for grids, a detail record for
 * one rule, and an insert/update request. A rule's fields cover origin and destination codes or
 * countries, airlines, booking class, cabin, date windows and sales settings. It carries its
 * discount as a string plus decimal caps and minimums. The detail and the request share most field
 * names, but criteria travel as one string in the detail and as a list of ids in the request. The
 * detail's IsDomestic also becomes IsDomesticOrIn on the request.
 */
using System;
using System.Collections.Generic;

namespace Admin.DTO;

// =============================================================================
// LIST ROW
// =============================================================================
public class DestinationMarkupListRow
{
    /// <summary>
    /// Both MarkupIdText and DiscountId are ints here. The row carries display values such as
    /// BranchName, APICode and TransactionType beside their ids.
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
    /// MetaType is int? here but a plain int in the detail and the request, so copying a null row
    /// value across needs a chosen fallback such as 0.
    /// </summary>
    public int?   MetaType                  { get; set; }
    public int    AgencyId                  { get; set; }
    public string? AgencyName               { get; set; }
    public string? HapCredentialName        { get; set; }
    public bool   IsAllCountrySource        { get; set; }
    public bool   IsAllCountryDestination   { get; set; }
    public string? UserName                 { get; set; }
    public string? CurrencyCode             { get; set; }
    /// <summary>
    /// The price-range and RBD ranges appear only in the row, as strings; neither the detail nor
    /// the request has a matching field.
    /// </summary>
    public string? PriceRangeDiscount       { get; set; }
    public string? RBDsRange                { get; set; }
}

// =============================================================================
// DETAIL
// =============================================================================
public class DestinationMarkupDetail
{
    public int      DiscountId                      { get; set; }
    /// <summary>
    /// Name is non-nullable but initialized with null!, so a new instance holds null until a value
    /// is assigned.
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
    /// Airport and exclusion flags come in source and destination pairs. Each side is set
    /// independently, and all four default to false.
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
    /// Each applicability and travel window is two nullable DateTimes, and either end can be null
    /// on its own.
    /// </summary>
    public DateTime? DiscountApplicableFrom         { get; set; }
    public DateTime? DiscountApplicableTo           { get; set; }
    public DateTime? TravelDateFrom                 { get; set; }
    public DateTime? TravelDateTo                   { get; set; }
    /// <summary>
    /// Stored as a long count. Read as minutes by its name, 1440 would be one day.
    /// </summary>
    public long     TravelBookingDateDiffinMins     { get; set; }
    /// <summary>
    /// Caps and minimums are decimals that default to 0 when unset, so a 0 here can't be told apart
    /// from a value never sent.
    /// </summary>
    public decimal  MaxApplicableDiscount           { get; set; }
    public decimal  MaxApplicablePerPersonDiscount  { get; set; }
    public decimal  MinTransactionAmount            { get; set; }
    public decimal  MinTransactionPerRoomNightAmount { get; set; }
    public string?  SalesChanel                     { get; set; }
    public string?  SalesGroup                      { get; set; }
    /// <summary>
    /// This is carried as a string, not a bool. The request names the same value IsDomesticOrIn, so
    /// a copy by property name leaves it behind.
    /// </summary>
    public string?  IsDomestic                      { get; set; }
    public string?  PaxType                         { get; set; }
    public bool     IsPromotion                     { get; set; }
    public string?  PromotionText                   { get; set; }
    public string?  DestAirport                     { get; set; }
    /// <summary>
    /// Criteria arrive as one string here, while the request takes CriteriaIds as a list of ints.
    /// Nothing in these types converts between the two.
    /// </summary>
    public string?  LsCriterias                     { get; set; }
}

// =============================================================================
// INSERT / UPDATE REQUEST
// =============================================================================
public class SaveDestinationMarkupRequest
{
    /// <summary>
    /// DiscountId is an int, the same type MarkupSaveResult returns for it.
    /// </summary>
    public int      DiscountId                      { get; set; }
    /// <summary>
    /// Same null! pattern as in the detail: the value is null until assigned.
    /// </summary>
    public string   Name                            { get; set; } = null!;
    public int      IATABranchId                    { get; set; }
    public int      AgencyId                        { get; set; }
    public int      APIId                           { get; set; }
    public int      HapId                           { get; set; }
    public int      TransactionTypeId               { get; set; }
    /// <summary>
    /// SubTransactionTypeId and SearchModuleType exist only on the request, and the detail has no
    /// field to prefill them from.
    /// </summary>
    public int      SubTransactionTypeId            { get; set; }
    public int      MetaType                        { get; set; }
    public string?  SearchType                      { get; set; }
    /// <summary>
    /// A new request starts active; every other flag starts false and every number at 0.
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
    /// <summary>
    /// Discount and TotalDiscount are strings, while ApplyTotalAmount is a separate bool beside
    /// them.
    /// </summary>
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
    /// The detail's IsDomestic value arrives under this name, and both are strings.
    /// </summary>
    public string?  IsDomesticOrIn                  { get; set; }
    public string?  PaxType                         { get; set; }
    public bool     IsPromotion                     { get; set; }
    public string?  PromotionText                   { get; set; }
    public string?  DestAirport                     { get; set; }
    public string?  SearchModuleType                { get; set; }
    /// <summary>
    /// Starts as an empty list rather than null, so callers can add ids or iterate without a null
    /// check on a freshly built request.
    /// </summary>
    public List<int> CriteriaIds                    { get; set; } = new();
}
