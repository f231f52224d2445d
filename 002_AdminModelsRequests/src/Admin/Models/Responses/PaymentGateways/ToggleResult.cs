/*
 * Init-only response holding one flag, IsEnabled, fixed once the object is built.
 */
namespace Admin.Models.Responses.PaymentGateways;

public sealed class ToggleResult
{
    public bool IsEnabled { get; init; }
}
