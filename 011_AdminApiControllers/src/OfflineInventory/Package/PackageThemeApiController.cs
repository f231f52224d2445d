/*
 * Handles package themes: listing, saving, toggling and deleting, each passed straight to the
 * theme service. Themes have no image, so saving takes a plain JSON body. Results are always HTTP
 * 200 wrapped by Envelope, and failures are reported inside it.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.PackageMasters;
using Admin.Services.PackageMasters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Package
{
    [ApiController]
    [Route("api/packagetheme")]
    [Authorize]
    public class PackageThemeApiController : ControllerBase
    {
        private readonly IPackageThemeService _svc;
        public PackageThemeApiController(IPackageThemeService service) => _svc = service;

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<StaticPackageThemeDTO>>>> GetAll()
        {
            var data = await _svc.GetAll();
            return Ok(Envelope.Ok<IReadOnlyList<StaticPackageThemeDTO>>(data));
        }

        /// <summary>
        /// There is no file here, so the body binds from JSON instead of a form and no request size
        /// limit is declared.
        /// </summary>
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] ThemeBody body)
        {
            // Null names are turned into empty strings before reaching the service.
            var req = new SaveThemeRequest
            {
                Id = body.Id,
                Name = body.Name ?? string.Empty,
                ArabicName = body.ArabicName ?? string.Empty
            };
            var r = await _svc.Save(req);
            if (!r.Success) return Ok(Envelope.Fail(r.Message));
            // When the service reports success with a null message, the client receives "Saved".
            return Ok(Envelope.Ok(r.Message ?? "Saved"));
        }

        [HttpPost("{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
        {
            // Any false return from the service becomes a failure envelope.
            var ok = await _svc.Disable(id);
            if (!ok) return Ok(Envelope.Fail("Failed to toggle theme"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
        {
            // Delete follows the same pattern, mapping false to a fixed failure message.
            var ok = await _svc.Delete(id);
            if (!ok) return Ok(Envelope.Fail("Failed to delete theme"));
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
