/*
 * Declares an async image-save contract that returns a URL string, plus the two option values an
 * implementation can read.
 */
namespace Admin.Services.Storage;

/// <summary>Saves an uploaded image stream to the upload root.</summary>
public interface IImageStorage
{
    /// <summary>
    /// Persists <paramref name="content"/> under <paramref name="folder"/>
    /// and returns its public URL.
    /// </summary>
    Task<string> SaveAsync(
        Stream content, string fileName, string folder, CancellationToken ct = default);
}

/// <summary>
/// Minimal options shape for the image storage service.
/// </summary>
public interface IImageStorageOptions
{
    /// <summary>
    /// The root that uploaded images are saved under; SaveAsync's folder argument is given
    /// separately.
    /// </summary>
    string UploadRoot { get; }
    string PublicRouteBase { get; }    // e.g. "/uploads"
}
