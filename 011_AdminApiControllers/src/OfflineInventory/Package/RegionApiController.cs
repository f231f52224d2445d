/*
 * Exposes the region catalogue over HTTP: it lists regions, saves one with an optional image,
 * toggles it and deletes it, and each action delegates to the injected region service. Outcomes
 * are wrapped by Envelope. Service failures still come back with HTTP 200, so a client has to read
 * the envelope to tell success from failure.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.Region;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Admin.Uploads.Models.PackageMasters;

namespace AdminApi.Controllers.OfflineInventory.Package
{
    [ApiController]
    [Route("api/region")]
    [Authorize]
    public class RegionApiController : ControllerBase
    {
        private readonly IRegionService _svc;
        public RegionApiController(IRegionService service) => _svc = service;

        /// <summary>
        /// Listing is a POST, and it returns the service's regions inside a success envelope.
        /// </summary>
        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<RegionNameDTO>>>> GetAll()
        {
            var data = await _svc.GetRegions();
            return Ok(Envelope.Ok<IReadOnlyList<RegionNameDTO>>(data));
        }

        /// <summary>
        /// The cap is 10,485,760 bytes and covers the whole multipart request, the image and the
        /// text fields together.
        /// </summary>
        [HttpPost("save")]
        [RequestSizeLimit(10 * 1024 * 1024)]
        public async Task<ActionResult<ApiResponse<MasterSaveResponse>>> Save([FromForm] RegionFormDTO body)
        {
            // Null names become empty strings, so the service never receives null text.
            // ExistingImageUrl carries the current image reference for saves that send no new
            // file.
            var req = new SaveRegionRequest
            {
                RegionID = body.RegionId,
                RegionName = body.Name ?? string.Empty,
                ArabicName = body.ArabicName ?? string.Empty,
                ExistingImageUrl = body.ImageUrl
            };

            var file = body.Image;
            // The stream is declared with using at method scope, so it stays open until SaveRegion
            // has finished with it and is disposed only when the action returns.
            using var ms = new MemoryStream();
            // A missing file or a zero-length file leaves ImageStream and ImageOriginalName unset.
            if (file is not null && file.Length > 0)
            {
                await file.CopyToAsync(ms);
                // CopyToAsync leaves the position at the end of the data; without this rewind the
                // service would read zero bytes.
                ms.Position = 0;
                req.ImageStream = ms;
                req.ImageOriginalName = file.FileName;
            }

            var r = await _svc.SaveRegion(req);
            if (!r.Success) return Ok(Envelope.Fail(r.Message));

            // Only the image URL from the service result goes back to the client, together with
            // the service's message.
            var data = new MasterSaveResponse { ImageUrl = r.ImageUrl };
            return Ok(Envelope.Ok(data, r.Message));
        }

        [HttpPost("{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
        {
            // A false result from the service becomes a failure envelope with a fixed message.
            var ok = await _svc.DisableRegion(id);
            if (!ok) return Ok(Envelope.Fail("Failed to toggle region"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
        {
            var ok = await _svc.DeleteRegion(id);
            if (!ok) return Ok(Envelope.Fail("Failed to delete region"));
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
