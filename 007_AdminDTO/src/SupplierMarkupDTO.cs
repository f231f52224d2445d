/*
 * Shapes supplier markups in three forms. List rows and details hold markup amounts as text, while
 * the save request breaks the markup into numeric parts, each beside its own percentage flag. Rows
 * add display names for agency, branch, transaction type, API, credential, meta type and user next
 * to the ids, which details and requests carry alone. Most strings are nullable, so a reader must
 * allow for any of them to be missing.
 */
namespace Admin.DTO;

public class SupplierMarkupListRow
{
    public int MarkupIdText { get; set; }
    public long MarkupID { get; set; }
    public string? UniqueId { get; set; }
    public string? MarkupIds { get; set; }
    public string? Name { get; set; }
    public DateTime? Date { get; set; }
    public long AgencyId { get; set; }
    public string? AgencyName { get; set; }
    public int IATABranchId { get; set; }
    public string? IATABranchName { get; set; }
    public int TransactionTypeId { get; set; }
    public string? TransactionType { get; set; }
    public int APIID { get; set; }
    public string? APIName { get; set; }
    public int HapId { get; set; }
    public string? HapCredentialName { get; set; }
    public string? Code { get; set; }
    /// <summary>
    /// In rows the markup and per-person markup are text, not numbers, so a reader must parse them
    /// before doing any arithmetic.
    /// </summary>
    public string? MarkUp { get; set; }
    public string? PerPersonMarkup { get; set; }
    public string? BookingClass { get; set; }
    public string? CabinType { get; set; }
    public bool IsGeneralMarkupExcluded { get; set; }
    public bool IsDestinationWiseMarkupExcluded { get; set; }
    public bool IsActive { get; set; }
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    public string? MetaTypeName { get; set; }
    public string? UserName { get; set; }
}

public class SupplierMarkupDetail
{
    public long MarkupID { get; set; }
    public string? UniqueId { get; set; }
    public string? MarkupIds { get; set; }
    public string? Name { get; set; }
    public int IATABranchId { get; set; }
    public long AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public int APIID { get; set; }
    public int HapId { get; set; }
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    public string? CabinType { get; set; }
    public string? BookingClass { get; set; }
    public string? SupplierIncluded { get; set; }
    public string? MarkUp { get; set; }
    public string? PerPersonMarkup { get; set; }
    /// <summary>
    /// Markup is its own property, separate from MarkUp above; the two names differ only in letter
    /// case and each holds its own value. It stays out of the JSON reply, whose property names
    /// ignore case and would collide with MarkUp.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public string? Markup { get; set; }
    public bool IsGeneralMarkupExcluded { get; set; }
    public bool IsDestinationWiseMarkupExcluded { get; set; }
    public bool IsActive { get; set; }
}

public class SaveSupplierMarkupRequest
{
    public long MarkupID { get; set; }
    public string? UniqueId { get; set; }
    public string? MarkupIds { get; set; }
    /// <summary>
    /// Name is declared non-nullable but starts as null, because null! only silences the compiler
    /// warning; a caller must set it before it is read.
    /// </summary>
    public string Name { get; set; } = null!;
    public int IATABranchId { get; set; }
    public long AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public int APIID { get; set; }
    public int HapId { get; set; }
    public bool IsMetaSearch { get; set; }
    public int MetaType { get; set; }
    public string? CabinType { get; set; }
    public string? BookingClass { get; set; }
    public string? SupplierIncluded { get; set; }
    /// <summary>
    /// Each amount comes as a number and a flag, and every flag starts true. For example, a
    /// NetMarkup of 5 with its flag left alone is marked as a percentage.
    /// </summary>
    public double NetMarkup { get; set; }
    public bool NetMarkupIsPercentage { get; set; } = true;
    public double PerPersonMarkup { get; set; }
    public bool PerPersonIsPercentage { get; set; } = true;
    public double BaseFare { get; set; }
    public bool BaseFareIsPercentage { get; set; } = true;
    /// <summary>
    /// Each tax code text starts as its own code (JN, WO, YQ) and sits just before the amount and
    /// percentage flag for that code.
    /// </summary>
    public string TaxTypeJNTxt { get; set; } = "JN";
    public double JN { get; set; }
    public bool JNIsPercentage { get; set; } = true;
    public string TaxTypeWOTxt { get; set; } = "WO";
    public double WO { get; set; }
    public bool WOIsPercentage { get; set; } = true;
    public string TaxTypeYQTxt { get; set; } = "YQ";
    public double YQ { get; set; }
    public bool YQIsPercentage { get; set; } = true;
    public bool IsGeneralMarkupExcluded { get; set; }
    public bool IsDestinationWiseMarkupExcluded { get; set; }
    public bool IsActive { get; set; } = true;
    /// <summary>
    /// Mode starts at 1 and IsActive at true when the caller leaves them out.
    /// </summary>
    public int Mode { get; set; } = 1;
}
