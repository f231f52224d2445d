/*
 * Lists flight APIs and checks one API's balance. CheckBalance is synchronous, unlike the list
 * call.
 */
using Admin.DTO;

namespace Admin.Services.ApiBalanceCheck;

/// <summary>
/// API Balance Check — v12 BalanceManagement v9 API-balance-check.php.
/// </summary>
public interface IApiBalanceCheckService
{
    Task<List<ApiOptionDTO>> GetFlightApis();
    ApiBalanceCheckResultDTO CheckBalance(int apiId, long currentUserId);
}
