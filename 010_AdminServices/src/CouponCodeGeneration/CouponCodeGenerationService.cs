/*
 * Validates and saves coupon headers, and passes lookups, disabling and deletion straight to the
 * repository. Only Save adds rules of its own. It needs a positive property type and a non-blank
 * code, and it checks for duplicate codes only when creating a coupon.
 */
using Admin.DTO;
using Admin.Repository.CouponCodeGeneration;
using Microsoft.Extensions.Logging;

namespace Admin.Services.CouponCodeGeneration;

public class CouponCodeGenerationService : ICouponCodeGenerationService
{
    private readonly ICouponCodeGenerationRepository _repo;
    private readonly ILogger<CouponCodeGenerationService> _logger;

    public CouponCodeGenerationService(
        ICouponCodeGenerationRepository repository,
        ILogger<CouponCodeGenerationService> logger)
    {
        _repo = repository;
        _logger = logger;
    }

    public async Task<string> GenerateCode() => await _repo.GenerateCode();

    public async Task<List<CouponCodeListItemDTO>> List(string? filterCode, bool onlyDisabled)
        => await _repo.List(filterCode, onlyDisabled);

    public async Task<CouponCodeEditDTO?> GetById(long couponHeaderId)
        => await _repo.GetById(couponHeaderId);

    public async Task<bool> Save(CouponCodeSaveRequest req, long currentUserId)
    {
        if (req.CouponHeaderPropertyType <= 0)
            return false;
        if (string.IsNullOrWhiteSpace(req.CouponHeaderCode))
            return false;

        // An id of 0 marks a new coupon. Any other id is treated as an edit and skips the
        // duplicate check.
        var isNew = req.CouponHeaderId == 0;
        if (isNew)
        {
            // The code is trimmed for the lookup, so " ABC " and "ABC" count as the same code.
            var exists = await _repo.Exists(req.CouponHeaderCode.Trim());
            if (exists)
            {
                _logger.LogInformation("Save rejected: coupon code {Code} already exists", req.CouponHeaderCode);
                return false;
            }
        }

        var affected = await _repo.Save(req, currentUserId);
        return affected > 0;
    }

    /// <summary>
    /// Disable and Delete return the repository's own result, with no id check here.
    /// </summary>
    public async Task<bool> Disable(long couponHeaderId, long currentUserId)
        => await _repo.Disable(couponHeaderId);

    public async Task<bool> Delete(long couponHeaderId, long currentUserId)
        => await _repo.Delete(couponHeaderId);

    public async Task<bool> Exists(string code) => await _repo.Exists(code);
}
