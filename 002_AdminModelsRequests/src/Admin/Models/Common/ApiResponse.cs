/*
 * Every reply is wrapped in an ApiResponse<T> built through the Envelope helpers. Ok sets Success
 * to true with data or a message. Fail sets Success to false with a message, an optional code and
 * optional per-field error arrays. The properties are init-only, so a response is fixed once
 * built.
 */
namespace Admin.Models.Common;

/// <summary>
/// Uniform success/failure envelope.
/// </summary>
public sealed class ApiResponse<T>
{
    public bool Success { get; init; }
    public T? Data { get; init; }
    public string? Message { get; init; }
    public string? Code { get; init; }
    public IReadOnlyDictionary<string, string[]>? Errors { get; init; }
}

public static class Envelope
{
    public static ApiResponse<T> Ok<T>(T data, string? message = null) =>
        new() { Success = true, Data = data, Message = message };

    /// <summary>
    /// The data-less Ok returns ApiResponse&lt;object?&gt; and leaves Data null.
    /// </summary>
    public static ApiResponse<object?> Ok(string? message = null) =>
        new() { Success = true, Message = message };

    public static ApiResponse<object?> Fail(string message, string? code = null,
        IReadOnlyDictionary<string, string[]>? errors = null) =>
        new() { Success = false, Message = message, Code = code, Errors = errors };
}
