using AdminApi.Filters;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.PaymentGatewaySettings;
using Admin.Services.PaymentGatewaySettings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Payments.Gateways;

/// <summary>
/// Controller for managing payment gateway settings.
/// Provides CRUD operations and lookup endpoints for transaction types, API types, and gateway configurations.
/// </summary>
[ApiController]
[Route("api/paymentgatewaysettings")]
[Authorize]
[RequireCurrentUser]
public class PaymentGatewaySettingsController : ControllerBase
{
    private readonly IPaymentGatewaySettingsService _service;

    /// <summary>
    /// Initializes a new instance of the <see cref="PaymentGatewaySettingsController"/> class.
    /// </summary>
    /// <param name="service">Payment gateway settings service</param>
    public PaymentGatewaySettingsController(IPaymentGatewaySettingsService service)
        => _service = service;

    /// <summary>
    /// Gets bootstrap lookups for the payment gateway settings.
    /// </summary>
    /// <returns>Lookups DTO wrapped in ApiResponse</returns>
    [HttpPost("lookups")]
    [RequirePermission("View PGSettings")]
    public async Task<ActionResult<ApiResponse<PaymentGatewaySettingsLookupsDTO>>> Lookups()
    {
        var dto = await _service.GetBootstrapLookups();
        return Ok(Envelope.Ok(dto));
    }

    /// <summary>
    /// Gets API types available for a specific transaction type.
    /// </summary>
    /// <param name="transactionTypeId">Transaction type id</param>
    /// <returns>List of API options wrapped in ApiResponse</returns>
    [HttpPost("apitypes/{transactionTypeId:int}")]
    [RequirePermission("View PGSettings")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<ApiOptionDTO>>>> ApiTypes(int transactionTypeId)
    {
        var list = await _service.ApisForTransactionType(transactionTypeId);
        return Ok(Envelope.Ok<IReadOnlyList<ApiOptionDTO>>(list));
    }

    /// <summary>
    /// Lists payment gateway settings based on filter criteria.
    /// </summary>
    /// <param name="body">Request body with filter parameters</param>
    /// <returns>List of payment gateway settings wrapped in ApiResponse</returns>
    [HttpPost("list")]
    [RequirePermission("View PGSettings")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PaymentGatewaySettingDTO>>>> List(
        [FromBody] ListPaymentGatewaySettingsRequest? body)
    {
        var list = await _service.List(
            body?.BookingType,
            body?.TransactionTypeId ?? 0,
            body?.PaymentGetewayId ?? 0,
            body?.AgencyId ?? 0,
            body?.IATABranchId ?? 0);
        return Ok(Envelope.Ok<IReadOnlyList<PaymentGatewaySettingDTO>>(list));
    }

    /// <summary>
    /// Gets a single payment gateway setting by id.
    /// </summary>
    /// <param name="id">Setting id</param>
    /// <returns>Setting DTO, 404 error if not found</returns>
    [HttpPost("{id:int}")]
    [RequirePermission("View PGSettings", "Edit PGSettings")]
    public async Task<ActionResult<ApiResponse<PaymentGatewaySettingDTO>>> GetById(int id)
    {
        var dto = await _service.GetById(id);
        if (dto is null)
            return Ok(Envelope.Fail($"Setting {id} not found", "404"));
        return Ok(Envelope.Ok(dto));
    }

    /// <summary>
    /// Saves a payment gateway setting.
    /// </summary>
    /// <param name="body">Setting request DTO</param>
    /// <returns>Save result wrapped in ApiResponse, or 400 error if validation fails</returns>
    [HttpPost("save")]
    [RequirePermission("Save PGSettings", "Edit PGSettings")]
    public async Task<ActionResult<ApiResponse<SaveResult>>> Save(
        [FromBody] SavePaymentGatewaySettingRequest body)
    {
        if (!ModelState.IsValid)
            return Ok(Envelope.Fail("Validation failed", "400"));

        var dto = new PaymentGatewaySettingDTO
        {
            PaymentGatewaySettingsId = body.PaymentGatewaySettingsId,
            IATABranchId = body.IATABranchId,
            AgencyId = body.AgencyId,
            TransactionTypeId = body.TransactionTypeId,
            TransactionSubTypeId = body.TransactionSubTypeId,
            ApiId = body.ApiId,
            PaymentGetewayId = body.PaymentGetewayId,
            ServiceCharge = body.ServiceCharge,
            IsPercentage = body.IsPercentage,
            IsActive = body.IsActive,
            IsDefault = body.IsDefault,
            BookingType = body.BookingType,
            SearchType = body.SearchType
        };

        var result = await _service.Save(dto);
        if (!result.Success)
            return Ok(Envelope.Fail(result.Message, "400"));

        var saveResult = new Admin.Models.Common.SaveResult
        {
            Id = result.PaymentGatewaySettingsId
        };
        return Ok(Envelope.Ok(saveResult, result.Message));
    }

    /// <summary>
    /// Deletes a payment gateway setting.
    /// </summary>
    /// <param name="id">Setting id</param>
    /// <returns>ApiResponse wrapped OK, or 400 error if deletion fails</returns>
    [HttpPost("{id:int}/delete")]
    [RequirePermission("Delete PGSettings")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(int id)
    {
        var rows = await _service.Delete(id);
        if (rows <= 0)
            return Ok(Envelope.Fail($"Failed to delete setting {id}"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
