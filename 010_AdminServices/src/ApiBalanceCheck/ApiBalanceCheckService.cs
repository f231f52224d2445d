/*
 * Lists flight APIs from the repository and answers balance checks without calling any supplier.
 * Every result from CheckBalance has Supported false and Currency "KWD". Only the message differs,
 * depending on whether an API id was given.
 */
using Admin.DTO;
using Admin.Repository.ApiBalanceCheck;
using Microsoft.Extensions.Logging;

namespace Admin.Services.ApiBalanceCheck;

public class ApiBalanceCheckService : IApiBalanceCheckService
{
    private readonly IApiBalanceCheckRepository _repository;
    private readonly ILogger<ApiBalanceCheckService> _logger;

    public ApiBalanceCheckService(IApiBalanceCheckRepository repository, ILogger<ApiBalanceCheckService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    public async Task<List<ApiOptionDTO>> GetFlightApis()
        => await _repository.GetFlightApis();

    public ApiBalanceCheckResultDTO CheckBalance(int apiId, long currentUserId)
    {
        // A zero or negative id returns a prompt to choose an API and writes no log entry.
        if (apiId <= 0)
            return new ApiBalanceCheckResultDTO
            {
                ApiId = apiId,
                Supported = false,
                Currency = "KWD",
                Message = "Pick an API to check."
            };

        _logger.LogInformation("ApiBalanceCheck stub invoked for ApiId={ApiId} — live fetch not implemented yet.", apiId);

        // For any positive id, the result always carries a balance of 0 and Supported false.
        return new ApiBalanceCheckResultDTO
        {
            ApiId = apiId,
            Supported = false,
            Currency = "KWD",
            Balance = 0,
            Message = "Live balance fetch not implemented yet in the new admin. Use the legacy admin's API Balance Check " +
                      "page to query the supplier directly."
        };
    }
}
