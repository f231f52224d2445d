/*
 * Saves uploaded images and returns the URL they can be fetched from, either on local disk or in
 * cloud storage. ImageStorageOptions gives the local root folder and the public route prefix.
 * LocalDiskImageStorage checks that the folder and file name resolve inside that root, writes the
 * stream, and builds a URL from the route, folder and file name. S3ImageStorage hands the upload
 * to IS3Service and turns a failed result into an exception.
 */
using Microsoft.Extensions.Logging;

namespace Admin.Services.Storage;

public class ImageStorageOptions : IImageStorageOptions
{
    public string UploadRoot { get; set; } = string.Empty;
    /// <summary>
    /// Used as the URL prefix for local saves; a trailing slash is trimmed before use.
    /// </summary>
    public string PublicRouteBase { get; set; } = "/uploads";
}

public class LocalDiskImageStorage : IImageStorage
{
    private readonly IImageStorageOptions _options;
    private readonly ILogger<LocalDiskImageStorage> _logger;

    public LocalDiskImageStorage(IImageStorageOptions options, ILogger<LocalDiskImageStorage> logger)
    {
        _options = options;
        _logger = logger;
    }

    public async Task<string> SaveAsync(Stream content, string fileName, string folder, CancellationToken ct = default)
    {
        // Backslashes become forward slashes and slashes at either end are removed, so
        // "\\hotels\\" becomes "hotels". A null folder is treated as empty.
        var safeFolder = (folder ?? string.Empty).Replace('\\', '/').Trim('/');
        var directory = string.IsNullOrEmpty(safeFolder)
            ? _options.UploadRoot
            : Path.Combine(_options.UploadRoot, safeFolder.Replace('/', Path.DirectorySeparatorChar));

        // An empty UploadRoot resolves to the current working directory. Both the root and the
        // target folder are made absolute before comparing, so ".." segments are resolved first.
        var rootPath = Path.GetFullPath(string.IsNullOrEmpty(_options.UploadRoot) ? "." : _options.UploadRoot);
        var fullDirectory = string.IsNullOrEmpty(directory) ? rootPath : Path.GetFullPath(directory);
        // The folder may be the root itself or anything below it; a folder such as "../other" that
        // resolves outside is rejected before anything is written.
        if (!IsSameOrUnder(rootPath, fullDirectory))
            throw new ArgumentException("Folder must stay within the upload root.", nameof(folder));

        var filePath = Path.Combine(directory, fileName);
        // The file must land strictly below the folder. A name containing "../", an absolute path,
        // or a name resolving to the folder itself (such as ".") throws.
        var fullFilePath = Path.GetFullPath(Path.Combine(fullDirectory, fileName));
        if (!IsUnder(fullDirectory, fullFilePath))
            throw new ArgumentException("File name must not contain a path.", nameof(fileName));

        if (!Directory.Exists(directory))
            Directory.CreateDirectory(directory);
        await using (var fs = File.Create(filePath))
            await content.CopyToAsync(fs, ct);

        // For example, PublicRouteBase "/uploads/", folder "\\hotels\\" and file "a.jpg" give
        // "/uploads/hotels/a.jpg". The file name is added unencoded.
        var publicUrl = _options.PublicRouteBase.TrimEnd('/');
        if (!string.IsNullOrEmpty(safeFolder)) publicUrl += "/" + safeFolder;
        publicUrl += "/" + fileName;

        _logger.LogDebug("Saved image to {FilePath}, public URL {PublicUrl}", filePath, publicUrl);
        return publicUrl;
    }

    /// <summary>
    /// Paths are compared case-insensitively only on Windows.
    /// </summary>
    private static StringComparison PathComparison
        => OperatingSystem.IsWindows() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

    private static bool IsSameOrUnder(string basePath, string fullPath)
        => string.Equals(Path.TrimEndingDirectorySeparator(basePath), Path.TrimEndingDirectorySeparator(fullPath), PathComparison)
           || IsUnder(basePath, fullPath);

    private static bool IsUnder(string basePath, string fullPath)
    {
        // Adds a trailing separator before the prefix test, so "/data/up" does not match
        // "/data/upload2". The length check excludes the base itself.
        var prefix = Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + Path.DirectorySeparatorChar;
        return fullPath.Length > prefix.Length && fullPath.StartsWith(prefix, PathComparison);
    }
}

/// <summary>
/// S3-backed storage. Wraps <see cref="Admin.S3Service.IS3Service"/>.
/// </summary>
public class S3ImageStorage : IImageStorage
{
    private readonly Admin.S3Service.IS3Service _service;
    private readonly ILogger<S3ImageStorage> _logger;

    public S3ImageStorage(Admin.S3Service.IS3Service service, ILogger<S3ImageStorage> logger)
    {
        _service = service;
        _logger = logger;
    }

    /// <summary>
    /// Sends a null bucket, so the configured default bucket is used. On failure it logs and throws
    /// InvalidOperationException with the service's error text. On success it returns the object
    /// URL, or an empty string if none came back.
    /// </summary>
    public async Task<string> SaveAsync(Stream content, string fileName, string folder, CancellationToken ct = default)
    {
        var result = await _service.UploadAsync(content, folder, fileName, bucket: null, ct).ConfigureAwait(false);
        if (!result.Success)
        {
            _logger.LogError("S3 upload failed for folder={Folder} file={File}: {Error}", folder, fileName, result.Error);
            throw new InvalidOperationException("S3 upload failed: " + result.Error);
        }
        return result.ObjectUrl ?? string.Empty;
    }
}
