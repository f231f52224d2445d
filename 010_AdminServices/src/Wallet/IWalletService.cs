/*
 * Declares a cancellable async credit to a wallet.
 */
namespace Admin.Services.Wallet;

public interface IWalletService
{
    /// <summary>
    /// ct has no default value.
    /// </summary>
    Task<WalletCreditResult> CreditAsync(
        WalletCreditRequest request,
        CancellationToken ct);
}
