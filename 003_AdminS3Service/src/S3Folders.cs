/*
 * Lists the folder names that callers pass as the subDirectory argument; each becomes the first
 * segment of the object key. S3Service only trims slashes and joins with a slash, so the string
 * value is used exactly as written and is case-sensitive. Changing a value sends new uploads to a
 * new prefix. Exists and Delete calls with the new value then no longer find objects stored under
 * the old one.
 */
namespace Admin.S3Service;

/// <summary>
/// S3 prefix (sub-directory) names used for uploads.
/// Callers should use these constants rather than hard-coded strings.
/// </summary>
public static class S3Folders
{
    /// <summary>
    /// Example: uploading "r1.pdf" with this folder produces the key PaymentReceipts/r1.pdf in the
    /// chosen bucket.
    /// </summary>
    public const string PaymentReceipts = "PaymentReceipts";

    public const string FlightDeals = "FlightDeals";
    public const string HotelDeals = "HotelDeals";
    public const string SpecialOffers = "SpecialOffers";
    public const string Advertisement = "Advertisement";
    public const string HomePageVideo = "HomePageVideo";
    public const string HomePageImage = "HomePageImage";
    public const string SliderImages = "SliderImages";
    /// <summary>
    /// The key prefix comes from the string value, not the constant's name, so these objects go
    /// under IHotelImage/.
    /// </summary>
    public const string IHotelImages = "IHotelImage";
    public const string ITransferImages = "ITransferImages";
    public const string IActivityImages = "IActivityImages";
    public const string PackageImages = "PackageImages";
    public const string IPackageImages = "IPackageImages";
    public const string ITourGuideImage = "ITourGuideImage";
    public const string AddExtrasImage = "AddExtrasImage";
    public const string SportsImage = "SportsImage";
    public const string StaticPackage = "StaticPackage";
    public const string StaticPackageCountry = "StaticPackageCountry";
    public const string StaticPackageCategory = "StaticPackageCategory";
    public const string AgencyLogoImages = "AgencyLogoImages";
    public const string StaticPackageRegion = "StaticPackageRegion";
    public const string StaticPackageStyle = "StaticPackageStyle";
    public const string StaticPackageTheme = "StaticPackageTheme";
    public const string WelrivikUserPackages = "WelrivikUserPackages";
    public const string InventoryThemeImages = "InventoryThemeImages";
    public const string SupplementServiceType = "SupplementServiceType";
    public const string SupplementServices = "SupplementServices";
    public const string HotelTQRPromotionImage = "HotelTQRPromotionImage";
    public const string UserProfile = "UserProfile";
    public const string StaticPackageCity = "StaticPackageCity";
    public const string Blog = "Blog";
    public const string EmailAttachements = "EmailAttachements";
    public const string BranchCertificate = "BranchCertificate";
    public const string BankPaymentDocument = "BankPaymentDocument";
    public const string TrnsactionUploadDocument = "TrnsactionUploadDocument";
}
