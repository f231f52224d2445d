/*
 * Lists, saves and toggles package cities for the caller's agency branch, which is taken from
 * ICurrentUserAccessor on each request. A save may include an image, which is buffered into memory
 * and handed to the city service. Every result is returned as HTTP 200 with an Envelope, so
 * failure shows only in the payload.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.PackageMasters;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Admin.Uploads.Models.PackageMasters;

namespace AdminApi.Controllers.OfflineInventory.Package
{
    [ApiController]
    [Route("api/packagecity")]
    [Authorize]
    public class PackageCityApiController : ControllerBase
    {
        private readonly IPackageCityService _svc;
        private readonly ICurrentUserAccessor _current;
        public PackageCityApiController(IPackageCityService service, ICurrentUserAccessor current)
        {
            _svc = service;
            _current = current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<PackageCityDTO>>>> GetAll()
        {
            // A missing current user yields a null branch, which is passed to GetSavedCities
            // unchanged.
            var branch = _current.Current()?.IATABranchId;
            var data = await _svc.GetSavedCities(branch);
            return Ok(Envelope.Ok<IReadOnlyList<PackageCityDTO>>(data));
        }

        [HttpPost("save")]
        [RequestSizeLimit(10 * 1024 * 1024)]
        public async Task<ActionResult<ApiResponse<MasterSaveResponse>>> Save([FromForm] CityFormDTO body)
        {
            // Null CityName or CityArabic becomes an empty string. A missing user gives branch 0.
            var user = _current.Current();
            var req = new SaveCityRequest
            {
                CityId = body.CityId,
                CityName = body.CityName ?? string.Empty,
                CityNameArabic = body.CityArabic ?? string.Empty,
                IataBranchId = user?.IATABranchId ?? 0,
                ExistingImageUrl = body.ImageUrl
            };

            var file = body.Image;
            // The buffer lives until the method ends, which is after Save has consumed it.
            using var ms = new MemoryStream();
            // The image is attached only when a file with at least one byte was uploaded.
            if (file is not null && file.Length > 0)
            {
                await file.CopyToAsync(ms);
                // The position is reset because copying left it at the end, and the service would
                // otherwise read nothing.
                ms.Position = 0;
                req.ImageStream = ms;
                req.ImageOriginalName = file.FileName;
            }

            var r = await _svc.Save(req);
            if (!r.Success) return Ok(Envelope.Fail(r.Message));

            // The client receives the stored image URL reported by the service, plus its message.
            var data = new MasterSaveResponse { ImageUrl = r.ImageUrl };
            return Ok(Envelope.Ok(data, r.Message));
        }

        /// <summary>
        /// The route constraint is int here, so a value outside the int range does not match this
        /// action, whereas the other masters use long ids.
        /// </summary>
        [HttpPost("{cityId:int}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(int cityId)
        {
            // No branch is passed for the toggle; only the city id reaches the service.
            var ok = await _svc.ToggleActive(cityId);
            if (!ok) return Ok(Envelope.Fail("Failed to toggle city"));
            return Ok(Envelope.Ok("Toggled"));
        }
    }
}
