/*
 * Wraps one S3 client, built at construction from the bound options, and sends every public call
 * through ResolveKey, which picks the bucket and joins the folder and file name into an object
 * key. UploadAsync first calls ObjectExistsAsync with a metadata request and only streams content
 * when the key is absent. Both paths return the same URL from BuildPublicUrl. DeleteAsync and
 * ExistsAsync use the same key resolution, so the three operations agree on where an object lives.
 * Failures come back as a failed result or false, except that ExistsAsync lets non-404 errors
 * through to the caller.
 */
using System.IO;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Admin.S3Service;

/// <summary>
/// S3 implementation of <see cref="IS3Service"/>. Uses one long-lived
/// <see cref="AmazonS3Client"/> singleton + the high-level
/// <see cref="TransferUtility"/> wrapper for uploads.
/// </summary>
public sealed class S3Service : IS3Service, IDisposable
{
    /// <summary>
    /// Created once in the constructor and shared by every call; Dispose releases it, so the
    /// instance must not be used afterwards.
    /// </summary>
    private readonly IAmazonS3 _client;
    private readonly S3Options _options;
    private readonly ILogger<S3Service> _logger;

    public S3Service(IOptions<S3Options> options, ILogger<S3Service> logger)
    {
        _options = options.Value ?? throw new ArgumentNullException(nameof(options));
        _logger = logger;
        // An empty or unrecognised region token falls back to APSouth1, so a bad region name never
        // fails here. When either key is empty, the SDK's default credential chain supplies
        // credentials instead.
        var region = S3Regions.ResolveRegionEndpoint(_options.AWSRegionEndPoint);

        // Single singleton client. Region-aware endpoint resolution happens once
        // here; all subsequent calls reuse the same client.
        _client = string.IsNullOrEmpty(_options.AWSAccessKey) || string.IsNullOrEmpty(_options.AWSSecretKey)
            ? new AmazonS3Client(region)
            : new AmazonS3Client(_options.AWSAccessKey, _options.AWSSecretKey, region);
    }

    public async Task<S3UploadResult> UploadAsync(
        Stream content,
        string subDirectory,
        string fileName,
        string? bucket = null,
        CancellationToken cancellationToken = default)
    {
        if (content is null)
        {
            return S3UploadResult.Failed("content stream is null");
        }
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return S3UploadResult.Failed("fileName is required");
        }

        // Both input checks above run before any network call. A null or whitespace bucket
        // argument selects the configured default bucket.
        var (bucketName, key) = ResolveKey(bucket, subDirectory, fileName);
        if (string.IsNullOrEmpty(bucketName))
        {
            return S3UploadResult.Failed("bucket is not configured");
        }

        // The existence check and the transfer both sit in this try. A non-404 error from the
        // metadata request, such as access denied, therefore ends in Failed before any bytes are
        // sent.
        try
        {
            // Dedupe pre-check. Cost: one HEAD request.
            if (await ObjectExistsAsync(bucketName, key, cancellationToken).ConfigureAwait(false))
            {
                // Dedupe is by key only. A different stream uploaded under an existing folder and
                // file name is not written, and the old object's URL is returned as a success.
                _logger.LogDebug("S3 dedupe hit: {Bucket}/{Key} already exists; skipping upload", bucketName, key);
                return S3UploadResult.Ok(BuildPublicUrl(bucketName, key));
            }

            // A TransferUtility is created for each upload around the shared client.
            using var transfer = new TransferUtility(_client);
            var request = new TransferUtilityUploadRequest
            {
                BucketName = bucketName,
                Key = key,
                InputStream = content,
            };
            await transfer.UploadAsync(request, cancellationToken).ConfigureAwait(false);
            return S3UploadResult.Ok(BuildPublicUrl(bucketName, key));
        }
        catch (AmazonS3Exception ex)
        {
            _logger.LogError(ex, "S3 upload failed: {Bucket}/{Key} status={Status} code={Code}",
                bucketName, key, ex.StatusCode, ex.ErrorCode);
            return S3UploadResult.Failed(ex.Message);
        }
        catch (Exception ex)
        {
            // Cancellation also lands in this general catch, so a cancelled upload returns Failed
            // with the cancellation message rather than throwing.
            _logger.LogError(ex, "S3 upload failed (non-AWS): {Bucket}/{Key}", bucketName, key);
            return S3UploadResult.Failed(ex.Message);
        }
    }

    public async Task<bool> DeleteAsync(
        string subDirectory,
        string fileName,
        string? bucket = null,
        CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return false;
        }

        var (bucketName, key) = ResolveKey(bucket, subDirectory, fileName);
        if (string.IsNullOrEmpty(bucketName))
        {
            return false;
        }

        try
        {
            await _client.DeleteObjectAsync(new DeleteObjectRequest
            {
                BucketName = bucketName,
                Key = key,
            }, cancellationToken).ConfigureAwait(false);
            return true;
        }
        catch (AmazonS3Exception ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
        {
            // A 404 on delete counts as success, so deleting an object that is already gone
            // reports true and repeat deletes are harmless.
            return true;
        }
        catch (Exception ex)
        {
            // Any other error, including cancellation, is logged and returns false.
            _logger.LogError(ex, "S3 delete failed: {Bucket}/{Key}", bucketName, key);
            return false;
        }
    }

    public Task<bool> ExistsAsync(
        string subDirectory,
        string fileName,
        string? bucket = null,
        CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return Task.FromResult(false);
        }
        var (bucketName, key) = ResolveKey(bucket, subDirectory, fileName);
        if (string.IsNullOrEmpty(bucketName))
        {
            return Task.FromResult(false);
        }
        // Unlike the other operations, this path has no catch. Only a 404 becomes false; any other
        // S3 error or a cancellation propagates to the caller.
        return ObjectExistsAsync(bucketName, key, cancellationToken);
    }

    /// <summary>
    /// Disposes the shared client; when the service is registered as a singleton, the container
    /// calls this at shutdown.
    /// </summary>
    public void Dispose() => _client.Dispose();

    private (string Bucket, string Key) ResolveKey(string? bucket, string subDirectory, string fileName)
    {
        // Example: bucket null, configured default "media", subDirectory "/Blog/" and fileName
        // "a.jpg" give ("media", "Blog/a.jpg"). An empty subDirectory gives the key "a.jpg". Only
        // slashes are trimmed from the folder, and fileName is used exactly as given.
        var resolvedBucket = string.IsNullOrWhiteSpace(bucket) ? _options.AWSBucketName : bucket;
        // S3 keys are POSIX-style paths; backslashes would be treated as literal
        // characters in the object key rather than as directory separators.
        var key = string.IsNullOrWhiteSpace(subDirectory)
            ? fileName
            : subDirectory.Trim('/') + "/" + fileName;
        // A missing default bucket becomes an empty string, so callers can reject it with a single
        // IsNullOrEmpty check.
        return (resolvedBucket ?? string.Empty, key);
    }

    private async Task<bool> ObjectExistsAsync(string bucket, string key, CancellationToken ct)
    {
        try
        {
            await _client.GetObjectMetadataAsync(new GetObjectMetadataRequest
            {
                BucketName = bucket,
                Key = key,
            }, ct).ConfigureAwait(false);
            return true;
        }
        catch (AmazonS3Exception ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
        {
            // Only a 404 means the object is absent; any other S3 exception leaves this helper and
            // reaches its caller.
            return false;
        }
    }

    private string BuildPublicUrl(string bucket, string key)
    {
        var region = S3Regions.ResolveRegionEndpoint(_options.AWSRegionEndPoint);
        // Virtual-hosted-style URL in the configured region.
        var regionName = region.SystemName;
        return $"https://{bucket}.s3.{regionName}.amazonaws.com/{key}";
    }
}
