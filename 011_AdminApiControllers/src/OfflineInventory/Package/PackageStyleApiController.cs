/*
 * Manages package styles through the style service: listing, saving with an optional uploaded
 * image, toggling and deleting. It follows the same request flow as the region controller. Every
 * outcome is returned as HTTP 200 with an Envelope payload, so success or failure is signalled
 * only inside the envelope.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.PackageMasters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Admin.Uploads.Models.PackageMasters;

namespace AdminApi.Controllers.OfflineInventory.Package
{
    [ApiController]
    [Route("api/packagestyle")]
    [Authorize]
    public class PackageStyleApiController : ControllerBase
    {
        private readonly IPackageStyleService _svc;
        public PackageStyleApiController(IPackageStyleService service) => _svc = service;

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<StaticPackageStyleDTO>>>> GetAll()
        {
            var data = await _svc.GetAll();
            return Ok(Envelope.Ok<IReadOnlyList<StaticPackageStyleDTO>>(data));
        }

        /// <summary>
        /// The request limit is 10 * 1024 * 1024 = 10,485,760 bytes, and it applies to the entire
        /// multipart body.
        /// </summary>
        [HttpPost("save")]
        [RequestSizeLimit(10 * 1024 * 1024)]
        public async Task<ActionResult<ApiResponse<MasterSaveResponse>>> Save([FromForm] StyleFormDTO body)
        {
            // Null Name or ArabicName is replaced by an empty string. ImageUrl is passed as
            // ExistingImageUrl so the service still knows the current image when no file is
            // uploaded.
            var req = new SaveStyleRequest
            {
                Id = body.Id,
                Name = body.Name ?? string.Empty,
                ArabicName = body.ArabicName ?? string.Empty,
                ExistingImageUrl = body.ImageUrl
            };

            var file = body.Image;
            // The using declaration keeps the buffer alive until the awaited Save call has
            // completed.
            using var ms = new MemoryStream();
            // The stream is only attached for a non-empty upload; otherwise the request has no
            // ImageStream.
            if (file is not null && file.Length > 0)
            {
                await file.CopyToAsync(ms);
                // Rewinding is required because copying moved the position to the end, and the
                // service would otherwise see an empty stream.
                ms.Position = 0;
                req.ImageStream = ms;
                req.ImageOriginalName = file.FileName;
            }

            var r = await _svc.Save(req);
            if (!r.Success) return Ok(Envelope.Fail(r.Message));

            // The response carries just the image URL reported by the service, plus its message.
            var data = new MasterSaveResponse { ImageUrl = r.ImageUrl };
            return Ok(Envelope.Ok(data, r.Message));
        }

        [HttpPost("{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
        {
            // Disable's boolean result decides between a fixed failure message and "Toggled".
            var ok = await _svc.Disable(id);
            if (!ok) return Ok(Envelope.Fail("Failed to toggle style"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
        {
            var ok = await _svc.Delete(id);
            if (!ok) return Ok(Envelope.Fail("Failed to delete style"));
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
