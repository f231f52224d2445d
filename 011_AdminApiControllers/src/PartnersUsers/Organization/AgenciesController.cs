/*
 * Handles agency administration through POST endpoints under api/agencies and wraps every result
 * in an Envelope returned with HTTP 200, so failures are carried in the envelope rather than in
 * the status code. Reads, toggles, saves and logo uploads first load the stored agency through
 * IAgencyService, then pass it to CanAccessAgency, which asks the current user's scope whether the
 * caller may reach it. A denied request gets the same "not found" envelope and code "404" as a
 * missing agency, and a warning is logged with the caller's id and name. Listing pins restricted
 * callers to their own branch and applies the allowed-agency filter from IScopeFilterHelper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AdminApi.Auth;
using AdminApi.Filters;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.Agency;
using Admin.Models.Responses.Agencies;
using Admin.Services.Agency;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace AdminApi.Controllers.PartnersUsers.Organization
{
    /// <summary>
    /// Authorize and RequireCurrentUser apply to every action here; RequirePermission attributes on
    /// individual actions add named permissions on top, and actions without one rely only on these
    /// class-level checks.
    /// </summary>
    [ApiController]
    [Route("api/agencies")]
    [Authorize]
    [RequireCurrentUser]
    public class AgenciesController : ControllerBase
    {
        private readonly IAgencyService _service;
        private readonly ICurrentUserAccessor _current;
        /// <summary>
        /// Answers the scope questions used here: whether the caller is unrestricted, and whether a
        /// given agency or branch is within reach.
        /// </summary>
        private readonly ICurrentUserScope _scope;
        /// <summary>
        /// Supplies the allowed-agency list for List; an empty list means no agency restriction.
        /// </summary>
        private readonly IScopeFilterHelper _scopeFilter;
        private readonly ILogger<AgenciesController> _logger;

        public AgenciesController(
            IAgencyService service,
            ICurrentUserAccessor current,
            ICurrentUserScope scope,
            IScopeFilterHelper scopeFilter,
            ILogger<AgenciesController> logger)
        {
            _service = service;
            _current = current;
            _scope = scope;
            _scopeFilter = scopeFilter;
            _logger = logger;
        }

        /// <summary>
        /// Takes no body and returns the service's bootstrap lookup data unchanged.
        /// </summary>
        [HttpPost("lookups")]
        [RequirePermission("View Agency")]
        public async Task<ActionResult<ApiResponse<AgencyLookupsDTO>>> Lookups()
        {
            var body = await _service.GetBootstrapLookups();
            return Ok(Envelope.Ok(body));
        }

        [HttpPost("list")]
        [RequirePermission("View Agency")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<AgencyListItemDTO>>>> List([FromBody] ListAgenciesRequest? body)
        {
            // A missing body or branch id becomes 0; MaxRows below likewise defaults to 100.
            var branchId = body?.IATABranchId ?? 0;
            // Unrestricted callers keep the requested branch. For everyone else it is replaced by
            // their own branch, or by 0 when no current user resolves.
            if (!_scope.HasUnrestrictedAccess)
            {
                // Force branch to the calling user — they cannot enumerate another branch.
                branchId = _current.Current()?.IATABranchId ?? 0;
            }
            // SECURITY: agency-scope party filter. The branch override above stops cross-branch
            // reads, but a caller inside their own branch can still be scoped to specific
            // agencies; an empty allowed-agency list is unrestricted.
            var scopedAgencies = _scopeFilter.GetAgencyFilter();
            var agencyId = body?.AgencyId ?? 0;
            // Example: with scopedAgencies [5, 7], a request for AgencyId 9 is refused here.
            // AgencyId 0 passes this check and relies on the filtering after the service call.
            if (agencyId > 0 && scopedAgencies.Count > 0 && !scopedAgencies.Contains(agencyId))
            {
                // Out-of-scope party: return an empty/denied envelope rather than rows.
                return Ok(Envelope.Fail(
                    "You are not allowed to view this agency."));
            }

            var list = await _service.List(branchId, agencyId, body?.AgencyName, body?.MaxRows ?? 100);
            // When scoped to specific agencies, also narrow the result set so a wildcard list
            // cannot enumerate an out-of-scope agency.
            if (scopedAgencies.Count > 0)
            {
                // The HashSet gives constant-time membership tests. With [5, 7], a returned list
                // of agencies 5, 6 and 7 shrinks to 5 and 7. The filter runs after MaxRows has
                // capped the rows, so fewer than MaxRows can come back.
                var allowed = new HashSet<int>(scopedAgencies);
                list = list.Where(a => allowed.Contains(a.AgencyId)).ToList();
            }
            return Ok(Envelope.Ok<IReadOnlyList<AgencyListItemDTO>>(list));
        }

        [HttpPost("{id:int}")]
        [RequirePermission("View Agency")]
        // SECURITY: verify the caller's branch (or cross-branch scope) before returning.
        // Same response on denial (404-style envelope) to avoid id-enumeration leakage.
        public async Task<ActionResult<ApiResponse<AgencyDTO>>> GetById(int id)
        {
            // The agency is loaded before the check so that ownership is judged by the stored
            // branch, not by anything the caller sent.
            var a = await _service.GetById(id);
            if (a is null)
                return Ok(Envelope.Fail($"Agency {id} not found", "404"));
            // Denial returns exactly the same message and code as the missing case, so the
            // response does not reveal whether the id exists.
            if (!CanAccessAgency(a))
            {
                var current = _current.Current();
                _logger.LogWarning("IDOR attempt: user {UserId} ({UserName}) tried to read AgencyId={Id} (Branch={Br})",
                    current?.UserId, current?.UserName, id, a.IATABranchId);
                return Ok(Envelope.Fail($"Agency {id} not found", "404"));
            }
            return Ok(Envelope.Ok(a));
        }

        [HttpPost("{id:int}/toggleactive")]
        [RequirePermission("DeAcivate Agency")]
        // Same branch/agency ownership check applies before the toggle.
        public async Task<ActionResult<ApiResponse<object>>> Toggle(int id)
        {
            // Toggle uses the same lookup and check. ToggleActive runs only after both pass, and a
            // false result from it becomes a generic failure envelope.
            var agency = await _service.GetById(id);
            if (agency is null)
                return Ok(Envelope.Fail($"Agency {id} not found", "404"));
            if (!CanAccessAgency(agency))
            {
                var current = _current.Current();
                _logger.LogWarning("IDOR attempt: user {UserId} ({UserName}) tried to toggle AgencyId={Id} (Branch={Br})",
                    current?.UserId, current?.UserName, id, agency.IATABranchId);
                return Ok(Envelope.Fail($"Agency {id} not found", "404"));
            }
            var ok = await _service.ToggleActive(id);
            if (!ok) return Ok(Envelope.Fail("Failed to toggle agency"));
            return Ok(Envelope.Ok("Toggled"));
        }

        /// <summary>True when the caller is unrestricted, owns the agency's branch, or has cross-agency scope.</summary>
        private bool CanAccessAgency(AgencyDTO a)
        {
            if (_scope.HasUnrestrictedAccess) return true;
            // Checks go from broadest to narrowest, and an id of 0 or less skips its own check. A
            // new agency with AgencyId 0 is therefore judged only by its branch, and one with both
            // ids at 0 is refused unless the caller is unrestricted.
            if (a.AgencyId > 0 && _scope.CanAccessAgency(a.AgencyId, 0)) return true;
            if (a.IATABranchId > 0 && _scope.CanAccessBranch(a.IATABranchId)) return true;
            return false;
        }

        [HttpPost("branches/{companyId:int}")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<BranchDTO>>>> BranchesForCompany(int companyId)
        {
            // Passes companyId to the service and wraps the returned list as is.
            var list = await _service.BranchesForCompany(companyId);
            return Ok(Envelope.Ok<IReadOnlyList<BranchDTO>>(list));
        }

        [HttpPost("haps")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HapOptionDTO>>>> AllHaps()
        {
            // Returns the full HAP option list from the service.
            var list = await _service.GetAllHaps();
            return Ok(Envelope.Ok<IReadOnlyList<HapOptionDTO>>(list));
        }

        [HttpPost("paymentgateways")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<PaymentGatewayOptionDTO>>>> AllPaymentGateways()
        {
            // Returns only the gateways the service reports as active.
            var list = await _service.GetActivePaymentGateways();
            return Ok(Envelope.Ok<IReadOnlyList<PaymentGatewayOptionDTO>>(list));
        }

        [HttpPost("save")]
        [RequirePermission("Save Agency", "Edit Agency")]
        public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveAgencyRequest body)
        {
            // Copies the request field by field into the DTO. A field added to SaveAgencyRequest
            // is not saved until it is also mapped here.
            var dto = new AgencyDTO
            {
                AgencyId = body.AgencyId,
                IATABranchId = body.IATABranchId,
                CustomerType = body.CustomerType,
                AgencyName = body.AgencyName,
                AddressLine1 = body.AddressLine1,
                AddressLine2 = body.AddressLine2,
                AddressLine3 = body.AddressLine3,
                City = body.City,
                State = body.State,
                ZipCode = body.ZipCode,
                CountryCode = body.CountryCode,
                CurrencyCode = body.CurrencyCode,
                Email = body.Email,
                Phone = body.Phone,
                Mobile = body.Mobile,
                AccountNumber = body.AccountNumber,
                BranchContactName = body.BranchContactName,
                BranchContactPhone = body.BranchContactPhone,
                BranchContactMobile = body.BranchContactMobile,
                BranchContactEmail = body.BranchContactEmail,
                IsActive = body.IsActive,
                IsActiveCreditLimit = body.IsActiveCreditLimit,
                MaxCreditLimit = body.MaxCreditLimit,
                AvailableCreditBalance = body.AvailableCreditBalance,
                Deposit = body.Deposit,
                AvailableDepositBalance = body.AvailableDepositBalance,
                CreditStartDate = body.CreditStartDate,
                CreditEndDate = body.CreditEndDate,
                NotificationLimit = body.NotificationLimit,
                GeneralNotificationTo = body.GeneralNotificationTo,
                GeneralNotificationBcc = body.GeneralNotificationBcc,
                BookingNotification = body.BookingNotification,
                GatewayNotification = body.GatewayNotification,
                PaymentNotification = body.PaymentNotification,
                TicketNotification = body.TicketNotification,
                IsShowAgencyContact = body.IsShowAgencyContact,
                VoucherNumber = body.VoucherNumber,
                VoucherEmail = body.VoucherEmail,
                SelectedFlightHapIds = body.SelectedFlightHapIds,
                SelectedHotelHapIds = body.SelectedHotelHapIds,
                SelectedPaymentGatewayIds = body.SelectedPaymentGatewayIds,
            };

            // Unrestricted callers skip this block and save directly.
            if (!_scope.HasUnrestrictedAccess)
            {
                var existing = dto.AgencyId > 0 ? await _service.GetById(dto.AgencyId) : null;
                // For an existing agency, both the stored record and the target branch are
                // checked. Moving an agency from branch 3 to branch 8 needs access to the stored
                // agency and CanAccessBranch(8), while keeping branch 3 needs only the first. When
                // AgencyId is 0 or no record is found, the submitted DTO is checked instead, so a
                // new agency must sit in a branch the caller can reach.
                var allowed = existing is not null
                    ? CanAccessAgency(existing)
                        && (dto.IATABranchId == existing.IATABranchId || _scope.CanAccessBranch(dto.IATABranchId))
                    : CanAccessAgency(dto);
                if (!allowed)
                {
                    var current = _current.Current();
                    _logger.LogWarning("IDOR attempt: user {UserId} ({UserName}) tried to save AgencyId={Id} (Branch={Br})",
                        current?.UserId, current?.UserName, dto.AgencyId, dto.IATABranchId);
                    // For a new agency this message reads "Agency 0 not found".
                    return Ok(Envelope.Fail($"Agency {dto.AgencyId} not found", "404"));
                }
            }

            var result = await _service.Save(dto);
            // A service failure passes its message through unchanged.
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));

            // On success, only the saved AgencyId is sent back, together with the service message.
            var save = new SaveResult { Id = result.AgencyId };
            return Ok(Envelope.Ok(save, result.Message));

        }

        /// <summary>
        /// RequestSizeLimit caps the request body at 5,242,880 bytes. Both logo endpoints share
        /// HandleLogoUpload and differ only in the service method they pass.
        /// </summary>
        [HttpPost("{id:int}/logo")]
        [RequestSizeLimit(5 * 1024 * 1024)]
        [RequirePermission("Edit Agency")]
        public async Task<ActionResult<ApiResponse<LogoUploadResponse>>> UploadAgencyLogo(int id, IFormFile file)
            => await HandleLogoUpload(id, file, _service.SaveAgencyLogo);

        [HttpPost("{id:int}/invoicelogo")]
        [RequestSizeLimit(5 * 1024 * 1024)]
        [RequirePermission("Edit Agency")]
        public async Task<ActionResult<ApiResponse<LogoUploadResponse>>> UploadInvoiceLogo(int id, IFormFile file)
            => await HandleLogoUpload(id, file, _service.SaveInvoiceLogo);

        /// <summary>
        /// The save delegate receives the agency id, a stream rewound to its start and the
        /// client-supplied file name, and returns the service's result.
        /// </summary>
        private async Task<ActionResult<ApiResponse<LogoUploadResponse>>> HandleLogoUpload(
            int agencyId,
            IFormFile? file,
            Func<int, Stream, string, Task<AgencyLogoSaveResult>> save)
        {
            // An empty or absent upload is refused before any database lookup.
            if (file is null || file.Length == 0)
                return Ok(Envelope.Fail("No file uploaded"));

            // The ownership check matches the other actions, so a logo cannot be attached to an
            // agency the caller cannot reach.
            var agency = await _service.GetById(agencyId);
            if (agency is null)
                return Ok(Envelope.Fail($"Agency {agencyId} not found", "404"));
            if (!CanAccessAgency(agency))
            {
                var current = _current.Current();
                _logger.LogWarning("IDOR attempt: user {UserId} ({UserName}) tried to upload a logo for AgencyId={Id} (Branch={Br})",
                    current?.UserId, current?.UserName, agencyId, agency.IATABranchId);
                return Ok(Envelope.Fail($"Agency {agencyId} not found", "404"));
            }

            // Load file into memory and pass the stream to the service
            using var ms = new MemoryStream();
            // The whole upload is buffered in memory, bounded by the request size limit. The
            // stream is disposed when the method returns, after save has completed.
            await file.CopyToAsync(ms);
            // The rewind is required because CopyToAsync leaves the position at the end; without
            // it the service would read no bytes.
            ms.Position = 0;

            var res = await save(agencyId, ms, file.FileName);

            if (!res.Success)
                return Ok(Envelope.Fail(res.Message));

            // Only ImageUrl from the service result is exposed to the caller.
            var body = new LogoUploadResponse { ImageUrl = res.ImageUrl };
            return Ok(Envelope.Ok(body, res.Message));
        }
    }
}
