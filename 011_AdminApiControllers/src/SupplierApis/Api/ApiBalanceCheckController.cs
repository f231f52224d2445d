/*
 * Serves the balance-check screen. One endpoint lists the flight APIs a caller can choose from,
 * and the other runs a balance check for the chosen API id on behalf of the current user. Both
 * results are wrapped in a success envelope, with no failure branch.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.ApiBalanceCheck;
using Admin.Services.ApiBalanceCheck;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.Api
{
    [ApiController]
    [Route("api/apibalancecheck")]
    [Authorize]
    public class ApiBalanceCheckController : ControllerBase
    {
        private readonly IApiBalanceCheckService _service;
        private readonly ICurrentUserAccessor _current;

        public ApiBalanceCheckController(IApiBalanceCheckService service, ICurrentUserAccessor current)
        { _service = service; _current = current; }

        [HttpPost("apis")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<ApiOptionDTO>>>> Apis()
        {
            var items = await _service.GetFlightApis();
            return Ok(Envelope.Ok<IReadOnlyList<ApiOptionDTO>>(items));
        }

        [HttpPost("check")]
        public async Task<ActionResult<ApiResponse<ApiBalanceCheckResultDTO>>> Check([FromBody] ApiBalanceCheckRequest body)
        {
            var me = _current.Current()?.UserId ?? 0;
            // A missing body or ApiId sends 0 to CheckBalance, so what happens when no API is
            // chosen is up to the service. The user id also falls back to 0.
            var dto = _service.CheckBalance(body?.ApiId ?? 0, me);
            return Ok(Envelope.Ok(dto));
        }
    }
}
