/*
 * Holds the bound S3 settings and turns the configured region string into an SDK RegionEndpoint.
 * S3Service reads S3Options once at construction. The region token goes through
 * ResolveRegionEndpoint both when the client is built and each time a public URL is formed. Every
 * constant's value equals its name, so the configuration string must match one of them exactly,
 * including case. Anything else, including the empty default, resolves to APSouth1.
 */
using Amazon;

namespace Admin.S3Service;

/// <summary>
/// Binding POCO for the S3 configuration section.
/// The PascalCase property names match the JSON keys.
/// </summary>
public sealed class S3Options
{
    /// <summary>AWS access key id. May be empty when the AWS SDK default-credential chain is in use (EC2/ECS/Lambda role).</summary>
    public string AWSAccessKey { get; set; } = string.Empty;

    /// <summary>AWS secret access key. May be empty when the AWS SDK default-credential chain is in use.</summary>
    public string AWSSecretKey { get; set; } = string.Empty;

    /// <summary>Configured region token; resolved to a fully-qualified <see cref="Amazon.RegionEndpoint"/> via
    /// <see cref="S3Regions.ResolveRegionEndpoint"/>. Falls back to <c>APSouth1</c> (Mumbai) on unknown token.</summary>
    public string AWSRegionEndPoint { get; set; } = string.Empty;

    /// <summary>Default bucket; used when no per-call bucket override is given.</summary>
    public string AWSBucketName { get; set; } = string.Empty;
}

/// <summary>
/// Region-name strings accepted in configuration.
/// The operator picks one by name in <c>appsettings.json</c>; it is resolved
/// to the matching AWS SDK <see cref="Amazon.RegionEndpoint"/>.
/// </summary>
public static class S3Regions
{
    /// <summary>
    /// These values are the only accepted tokens. SDK system names such as us-east-1, or lower-case
    /// forms such as useast1, are not matched and fall through to the default branch.
    /// </summary>
    public const string USEast1 = "USEast1";
    public const string USEast2 = "USEast2";
    public const string USWest2 = "USWest2";
    public const string EUNorth1 = "EUNorth1";
    public const string EUWest1 = "EUWest1";
    public const string EUWest2 = "EUWest2";
    public const string EUWest3 = "EUWest3";
    public const string EUCentral1 = "EUCentral1";
    public const string APNortheast1 = "APNortheast1";
    public const string APNortheast2 = "APNortheast2";
    public const string APNortheast3 = "APNortheast3";
    /// <summary>
    /// This is also the fallback region, so a misspelt token silently lands here, and both the
    /// client and the returned URLs point at this region.
    /// </summary>
    public const string APSouth1 = "APSouth1";
    public const string APSoutheast1 = "APSoutheast1";
    public const string APSoutheast2 = "APSoutheast2";
    public const string SAEast1 = "SAEast1";
    /// <summary>
    /// Adding a region needs both a constant here and a matching arm in the switch; a constant
    /// alone still resolves to the fallback.
    /// </summary>
    public const string USGovCloudEast1 = "USGovCloudEast1";
    public const string USGovCloudWest1 = "USGovCloudWest1";
    public const string CNNorth1 = "CNNorth1";
    public const string CNNorthWest1 = "CNNorthWest1";
    public const string CACentral1 = "CACentral1";

    /// <summary>
    /// Resolves a configured region token to the matching SDK
    /// <see cref="RegionEndpoint"/>. Tokens use PascalCase to match the AWS
    /// region IDs. Falls back to <see cref="RegionEndpoint.APSouth1"/> (Mumbai)
    /// on an unknown token.
    /// </summary>
    public static RegionEndpoint ResolveRegionEndpoint(string token) => token switch
    {
        USEast1 => RegionEndpoint.USEast1,
        USEast2 => RegionEndpoint.USEast2,
        USWest2 => RegionEndpoint.USWest2,
        EUNorth1 => RegionEndpoint.EUNorth1,
        EUWest1 => RegionEndpoint.EUWest1,
        EUWest2 => RegionEndpoint.EUWest2,
        EUWest3 => RegionEndpoint.EUWest3,
        EUCentral1 => RegionEndpoint.EUCentral1,
        APNortheast1 => RegionEndpoint.APNortheast1,
        APNortheast2 => RegionEndpoint.APNortheast2,
        APNortheast3 => RegionEndpoint.APNortheast3,
        APSouth1 => RegionEndpoint.APSouth1,
        APSoutheast1 => RegionEndpoint.APSoutheast1,
        APSoutheast2 => RegionEndpoint.APSoutheast2,
        SAEast1 => RegionEndpoint.SAEast1,
        USGovCloudEast1 => RegionEndpoint.USGovCloudEast1,
        USGovCloudWest1 => RegionEndpoint.USGovCloudWest1,
        CNNorth1 => RegionEndpoint.CNNorth1,
        CNNorthWest1 => RegionEndpoint.CNNorthWest1,
        CACentral1 => RegionEndpoint.CACentral1,
        _ => RegionEndpoint.APSouth1,
    };
}
