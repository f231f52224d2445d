/*
 * Holds the controller's shared parts; its [Authorize] and [ApiController] attributes cover every
 * action in all partial files.
 */
using Admin.Services.ActivityTabs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Activity
{
    [ApiController]
    [Authorize]
    public partial class ActivityTabsController : ControllerBase
    {
        /// <summary>
        /// Shared by every tab action.
        /// </summary>
        private IActivityTabsService _service;

        public ActivityTabsController(IActivityTabsService service)
        {
            _service = service;
        }
    }
}
