/*
 * Defines the upload, delete and existence operations that callers depend on, and the result type
 * that uploads return. Every operation takes a folder, a file name and an optional bucket, which
 * the implementation joins into one object key. All three accept a cancellation token.
 * S3UploadResult carries either a URL or an error message, never both, through its two factory
 * methods.
 */
namespace Admin.S3Service;

/// <summary>
/// Contract-level abstraction over the AWS S3 operations.
/// Concrete implementation lives in <see cref="S3Service"/> (built on <c>AmazonS3Client</c> via the
/// AWS SDK). The interface is kept narrow so consumers remain unit-testable
/// without hitting a real bucket.
/// </summary>
public interface IS3Service
{
    /// <summary>
    /// Uploads the supplied stream to S3 under the specified folder + filename.
    /// If an object already exists at the same key, the upload is skipped and
    /// the existing object's URL is returned.
    /// </summary>
    Task<S3UploadResult> UploadAsync(
        Stream content,
        string subDirectory,
        string fileName,
        string? bucket = null,
        CancellationToken cancellationToken = default);

    /// <summary>Deletes the object at the supplied folder + filename.</summary>
    Task<bool> DeleteAsync(
        string subDirectory,
        string fileName,
        string? bucket = null,
        CancellationToken cancellationToken = default);

    /// <summary>Reports whether an object exists at the resolved key.</summary>
    Task<bool> ExistsAsync(
        string subDirectory,
        string fileName,
        string? bucket = null,
        CancellationToken cancellationToken = default);
}

/// <summary>
/// Outcome of a single S3 upload. On success <see cref="ObjectUrl"/> holds the
/// object's public URL; on failure <see cref="Error"/> holds the message.
/// Consumers should branch on <see cref="Success"/> before reading either field.
/// </summary>
public readonly record struct S3UploadResult(bool Success, string? ObjectUrl, string? Error)
{
    /// <summary>
    /// Ok is returned both for a fresh upload and when the key already existed, so Success alone
    /// does not say whether bytes were written.
    /// </summary>
    public static S3UploadResult Ok(string objectUrl) => new(Success: true, ObjectUrl: objectUrl, Error: null);

    /// <summary>
    /// Failed carries input-check messages as well as SDK exception messages.
    /// </summary>
    public static S3UploadResult Failed(string error) => new(Success: false, ObjectUrl: null, Error: error);
}
