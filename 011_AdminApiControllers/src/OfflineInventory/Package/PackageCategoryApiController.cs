/*
 * Lists and saves package categories scoped to the caller's agency branch, which
 * ICurrentUserAccessor reads per request. A save can include an uploaded image, buffered in memory
 * and passed to the category service. This controller offers no toggle or delete actions. Results
 * are always HTTP 200 wrapped by Envelope.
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
    [Route("api/packagecategory")]
    [Authorize]
    public class PackageCategoryApiController : ControllerBase
    {
        private readonly IPackageCategoryService _svc;
        private readonly ICurrentUserAccessor _current;
        public PackageCategoryApiController(IPackageCategoryService service, ICurrentUserAccessor current)
        {
            _svc = service;
            _current = current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CategoryNameDTO>>>> GetAll()
        {
            // If no current user is resolved, null is passed as the branch.
            var data = await _svc.GetAll(_current.Current()?.IATABranchId);
            return Ok(Envelope.Ok<IReadOnlyList<CategoryNameDTO>>(data));
        }

        [HttpPost("save")]
        [RequestSizeLimit(10 * 1024 * 1024)]
        public async Task<ActionResult<ApiResponse<MasterSaveResponse>>> Save([FromForm] CategoryFormDTO body)
        {
            // The user is read once so the branch in the request matches the caller.
            var user = _current.Current();
            // IsActive is always sent as true, and the form's fields are not consulted for it.
            // Null names become empty strings.
            var req = new SaveCategoryRequest
            {
                Id = body.Id,
                Name = body.Name ?? string.Empty,
                ArabicName = body.ArabicName ?? string.Empty,
                IataBranchId = user?.IATABranchId ?? 0,
                IsActive = true,
                ExistingImageUrl = body.ImageUrl
            };

            var file = body.Image;
            // The using scope keeps the stream open until the awaited Save returns.
            using var ms = new MemoryStream();
            if (file is not null && file.Length > 0)
            {
                await file.CopyToAsync(ms);
                // CopyToAsync leaves the stream at its end, so it is rewound to let the service
                // read the image from byte 0.
                ms.Position = 0;
                req.ImageStream = ms;
                req.ImageOriginalName = file.FileName;
            }

            var r = await _svc.Save(req);
            if (!r.Success) return Ok(Envelope.Fail(r.Message));

            // Only the image URL from the service result is returned, along with the service's
            // message.
            var data = new MasterSaveResponse { ImageUrl = r.ImageUrl };
            return Ok(Envelope.Ok(data, r.Message));
        }
    }
}
