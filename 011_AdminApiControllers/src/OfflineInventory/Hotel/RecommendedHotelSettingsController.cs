/*
 * Serves recommended-hotel settings over POST routes by passing each request to the injected
 * service and wrapping the result in an envelope. Reads pass straight through, while writes first
 * take the signed-in user's id and turn the service's boolean result into a success or failure
 * envelope. Every action replies with HTTP 200, so failure shows only inside the envelope.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.RecommendedHotelSettings;
using Admin.Services.RecommendedHotelSettings;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Hotel
{
    [ApiController]
    [Route("api/recommendedhotelsettings")]
    [Authorize]
    public class RecommendedHotelSettingsController : ControllerBase{
        private IRecommendedHotelSettingsService _service;
        private ICurrentUserAccessor _current;
        public RecommendedHotelSettingsController(IRecommendedHotelSettingsService service,ICurrentUserAccessor current)
        {
            _service =service;
            _current=current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<RecommendedHotelSettingsItemDTO>>>> List ([FromBody] ListRecommendedHotelSettingsRequest body)
        {
            // A missing body is not rejected: it lists type 0 and includes inactive settings.
            var dto=await _service.List(body?.Type ?? 0, body?.OnlyActive ?? false);
                return Ok(Envelope.Ok((IReadOnlyList<RecommendedHotelSettingsItemDTO>)dto));

        }

        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<RecommendedHotelSettingsItemDTO?>>> GetById(long id)
        {
            // The item type is nullable, so an unknown id still returns a success envelope.
            var dto=await _service.GetById(id);
            return Ok(Envelope.Ok(dto));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] RecommendedHotelSettingsSaveRequest body)
        {
            // With no current user, the change is recorded under id 0 rather than refused.
            long userId=_current.Current()?.UserId ?? 0;
            var ok=await _service.Save(body,userId);
            if(!ok)
            {
                return Ok(Envelope.Fail("Save failed"));
            }
             return Ok(Envelope.Ok("Saved"));
        }

        [HttpPost("{id:long}/disable")]
        public async Task<ActionResult<ApiResponse<object>>> Disable(long id)
        {
            long userId=_current.Current()?.UserId ?? 0;
            var ok=await _service.Disable(id,userId);
            // A false result from the service, whatever its cause, gives the same failure message.
            if(!ok) return Ok(Envelope.Fail("Disable failed"));
            return Ok(Envelope.Ok("Status toggled"));
        }
        [HttpPost("{id:long}/delete")]
        public async Task<ActionResult<ApiResponse<object>>>Delete(long id)
        {
            long userId=_current.Current()?.UserId ?? 0;
            // Delete follows the same user lookup and failure mapping as Save and Disable.
            var ok=await _service.Delete(id,userId);
            if(!ok) return Ok(Envelope.Fail("Delete failed"));
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
