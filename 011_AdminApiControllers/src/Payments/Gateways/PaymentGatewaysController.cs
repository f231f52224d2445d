using System.Collections.Generic;
using AdminApi.Filters;
using Admin.Models.Common;
using Admin.Models.Responses.PaymentGateways;
using Admin.Services.PaymentGateway;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Payments.Gateways;

/// <summary>
/// Controller for managing payment gateways.
/// Provides list, toggle agency top-up, and toggle direct payment actions.
/// </summary>
[ApiController]
[Route("api/paymentgateways")]
[Authorize]
[RequireCurrentUser]
public class PaymentGatewaysController : ControllerBase
{
    private IPaymentGatewayService _service;

    /// <summary>
    /// Initializes a new instance of the <see cref="PaymentGatewaysController"/> class.
    /// </summary>
    /// <param name="service">Payment gateway service</param>
    public PaymentGatewaysController(IPaymentGatewayService service)
    {
        _service = service;
    }

    /// <summary>
    /// Lists all payment gateways.
    /// </summary>
    /// <returns>List of payment gateways wrapped in ApiResponse</returns>
    [HttpPost("list")]
    [RequirePermission("View PGSettings")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.PaymentGatewayListItemDTO>>>> List()
    {
        var list = await _service.List();
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.PaymentGatewayListItemDTO>>(list));
    }

    /// <summary>
    /// Toggles agency top-up status for a payment gateway.
    /// </summary>
    /// <param name="id">Payment gateway id</param>
    /// <returns>Toggle result with new state, failure if gateway not found</returns>
    [HttpPost("{id:int}/toggletopup")]
    [RequirePermission("Edit PGSettings")]
    public async Task<ActionResult<ApiResponse<ToggleResult>>> ToggleTopUp(int id)
    {
        var newState = await _service.ToggleAgencyTopUp(id);
        if (!newState.HasValue)
            return Ok(Envelope.Fail($"Payment gateway {id} not found"));
        var result = new ToggleResult { IsEnabled = newState.Value };
        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// Toggles direct payment status for a payment gateway.
    /// </summary>
    /// <param name="id">Payment gateway id</param>
    /// <returns>Toggle result with new state, failure if gateway not found</returns>
    [HttpPost("{id:int}/toggledirectpayment")]
    [RequirePermission("Edit PGSettings")]
    public async Task<ActionResult<ApiResponse<ToggleResult>>> ToggleDirectPayment(int id)
    {
        var newState = await _service.ToggleDirectPayment(id);
        if (!newState.HasValue)
            return Ok(Envelope.Fail($"Payment gateway {id} not found"));
        var result = new ToggleResult { IsEnabled = newState.Value };
        return Ok(Envelope.Ok(result));
    }
}
