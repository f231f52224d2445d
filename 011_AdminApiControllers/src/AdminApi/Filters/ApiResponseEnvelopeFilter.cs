using Admin.Models.Common;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace AdminApi.Filters;

/// <summary>
/// Global result filter — every endpoint's <see cref="ObjectResult"/> body gets
/// transformed so the JSON wire payload matches <see cref="ApiResponse{T}"/>:
/// <code>{ success, data, message, errors }</code>.
///
/// Behaviour by outcome:
/// - 2xx ObjectResult → wraps in `ApiResponse<T>` with `Success=true` and `Data=payload`.
/// - Other ObjectResult → wraps in `ApiResponse<T>` with `Success=false`, `Message`
///   extracted from `ProblemDetails.Detail` / `Title`, and `Errors` populated
///   from `ValidationProblemDetails.Errors` (when present).
/// - Endpoints decorated with <see cref="SkipApiEnvelopeAttribute"/> pass through untouched.
/// - Already-envelopeized values (already an `ApiResponse<T>`) are not double-wrapped.
/// - Results that are not an ObjectResult (files, redirects, status codes) pass through.
/// </summary>
public sealed class ApiResponseEnvelopeFilter : IAsyncResultFilter
{
    public async Task OnResultExecutionAsync(ResultExecutingContext context, ResultExecutionDelegate next)
    {
        var endpoint = context.HttpContext.GetEndpoint();
        if (endpoint?.Metadata.GetMetadata<SkipApiEnvelopeAttribute>() is not null)
        {
            await next();
            return;
        }

        if (context.Result is ObjectResult normal && !IsAlreadyEnveloped(normal.Value))
        {
            var status = normal.StatusCode ?? 200;
            if (status is >= 200 and < 300)
            {
                context.Result = new ObjectResult(new ApiResponse<object?>
                {
                    Success = true,
                    Data = normal.Value
                })
                {
                    StatusCode = status,
                    DeclaredType = typeof(ApiResponse<object?>)
                };
            }
            else
            {
                var (message, errors) = ExtractFailure(normal.Value, status);
                context.Result = new ObjectResult(new ApiResponse<object?>
                {
                    Success = false,
                    Message = message,
                    Errors = errors
                })
                {
                    StatusCode = status,
                    DeclaredType = typeof(ApiResponse<object?>)
                };
            }
        }

        await next();
    }

    private static bool IsAlreadyEnveloped(object? value)
    {
        if (value is null) return false;
        var type = value.GetType();
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ApiResponse<>);
    }

    /// <summary>
    /// Pulls a displayable <c>message</c> + field-errors map out of the failure payload
    /// (plain string, `ValidationProblemDetails`, `ProblemDetails` or any other value).
    /// </summary>
    private static (string? Message, IReadOnlyDictionary<string, string[]>? Errors) ExtractFailure(object? value, int statusCode)
    {
        switch (value)
        {
            case null:
                return (DefaultMessageFor(statusCode), null);

            case string text:
                return (text, null);

            case ValidationProblemDetails vpd:
            {
                var message = vpd.Detail ?? vpd.Title ?? DefaultMessageFor(statusCode);
                var map = vpd.Errors.Count > 0
                    ? vpd.Errors.ToDictionary(kv => kv.Key, kv => kv.Value)
                    : null;
                return (message, map);
            }

            case ProblemDetails pd:
                return (pd.Detail ?? pd.Title ?? DefaultMessageFor(statusCode), null);

            default:
                return (value.ToString() ?? DefaultMessageFor(statusCode), null);
        }
    }

    private static string DefaultMessageFor(int statusCode) => statusCode switch
    {
        400 => "Bad request.",
        401 => "Unauthorized.",
        403 => "Forbidden.",
        404 => "Not found.",
        409 => "Conflict.",
        422 => "Unprocessable.",
        500 => "Server error.",
        _ => $"HTTP {statusCode}."
    };
}

/// <summary>
/// Opts an action (or an entire controller) out of the global
/// <see cref="ApiResponseEnvelopeFilter"/>. The route keeps its own output
/// and isn't forced through `ApiResponse<T>`.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class SkipApiEnvelopeAttribute : Attribute;
