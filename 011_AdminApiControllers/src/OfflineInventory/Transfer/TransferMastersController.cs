/*
 * Exposes HTTP endpoints that let authenticated staff maintain five kinds of transfer master data.
 * Each endpoint forwards its input to the injected ITransferMastersService and wraps the result in
 * an ApiResponse built by Envelope. Every kind follows the same pattern: a POST list with a filter
 * body, a POST save that returns the stored Id, and a POST toggle and a DELETE keyed by a numeric
 * route id. Service failures never become HTTP error statuses; they come back as HTTP 200 with the
 * envelope code "400", so callers must inspect the envelope rather than the status.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TransferMasters;
using Admin.Services.TransferMasters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Transfer;

/// <summary>
/// ApiController makes routing attribute-only and answers an invalid bound model with an automatic
/// 400 before the action runs; Authorize on the class means every action below needs an
/// authenticated caller.
/// </summary>
[ApiController]
[Authorize]
public class TransferMastersController : ControllerBase
{
    /// <summary>
    /// Assigned once from dependency injection in the constructor and shared by every action; all
    /// reads and writes go through it.
    /// </summary>
    private ITransferMastersService _service;

    public TransferMastersController(ITransferMastersService service)
    {
        _service = service;
    }

    [HttpPost("api/transferscities/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransfersCityMasterDTO>>>> ListCities([FromBody] ListTransfersCitiesRequest body)
    {
        // A null body lists every city, because OnlyActive falls back to false and the three text
        // filters pass as null. Cities are the only kind whose list takes filters beyond
        // OnlyActive.
        List<TransfersCityMasterDTO> cities = await _service.GetCities(body?.OnlyActive ?? false, body?.CountryCode, body?.CityCode, body?.CityName);
        // The List is handed over as IReadOnlyList, with null in the slot where the save actions
        // pass the service's message.
        return Ok(Envelope.Ok<IReadOnlyList<TransfersCityMasterDTO>>(cities, null));
    }

    [HttpPost("api/transferscities")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveCity([FromBody] TransfersCityMasterDTO body)
    {
        TransferMasterSaveResult result = await _service.SaveCity(body);
        // A failed save still answers HTTP 200. The service's own Message becomes the failure text
        // and "400" the envelope code, so a rejected city arrives as status 200 carrying code
        // "400".
        if (!result.Success)
        {
            return Ok(Envelope.Fail(result.Message, "400", null));
        }
        // On success only the Id from the service is returned, wrapped in SaveResultLong and sent
        // with the same Message; the rest of the saved DTO is not echoed back.
        return Ok(Envelope.Ok<SaveResultLong>(new SaveResultLong
        {
            Id = result.Id
        }, result.Message));
    }

    /// <summary>
    /// The long constraint means a non-numeric id such as "abc" never matches this route, so the
    /// action does not run and the framework answers 404 instead of an envelope.
    /// </summary>
    [HttpPost("api/transferscities/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleCity(long id)
    {
        bool flag = await _service.ToggleCity(id);
        // The service reports only true or false, so any reason for the failure is lost and the
        // caller always receives this fixed text.
        if (!flag)
        {
            return Ok(Envelope.Fail("Failed to toggle city", "400", null));
        }
        return Ok(Envelope.Ok("Toggled"));
    }

    /// <summary>
    /// Uses the DELETE verb on the save path plus the id, with the same true-or-false handling as
    /// the toggle.
    /// </summary>
    [HttpDelete("api/transferscities/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteCity(long id)
    {
        bool flag = await _service.DeleteCity(id);
        if (!flag)
        {
            return Ok(Envelope.Fail("Failed to delete city", "400", null));
        }
        return Ok(Envelope.Ok("Deleted"));
    }

    [HttpPost("api/transfersvehicles/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransfersVehicleMasterDTO>>>> ListVehicles([FromBody] ListTransferMasterRequest body)
    {
        // Vehicles and the three type kinds below share ListTransferMasterRequest, so OnlyActive
        // is their only filter, and a null body again lists every entry.
        List<TransfersVehicleMasterDTO> vehicles = await _service.GetVehicles(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<TransfersVehicleMasterDTO>>(vehicles, null));
    }

    [HttpPost("api/transfersvehicles")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveVehicle([FromBody] TransfersVehicleMasterDTO body)
    {
        TransferMasterSaveResult result = await _service.SaveVehicle(body);
        // Maps the result exactly as SaveCity does: the service message on failure, or the new or
        // updated Id on success.
        if (!result.Success)
        {
            return Ok(Envelope.Fail(result.Message, "400", null));
        }
        return Ok(Envelope.Ok<SaveResultLong>(new SaveResultLong
        {
            Id = result.Id
        }, result.Message));
    }

    [HttpPost("api/transfersvehicles/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleVehicle(long id)
    {
        // No request body is read here; only the route id reaches the service.
        bool flag = await _service.ToggleVehicle(id);
        if (!flag)
        {
            return Ok(Envelope.Fail("Failed to toggle vehicle", "400", null));
        }
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("api/transfersvehicles/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteVehicle(long id)
    {
        bool flag = await _service.DeleteVehicle(id);
        if (!flag)
        {
            // The failure text names the kind, which is the only way a client can tell which kind
            // failed, since every kind shares the code "400".
            return Ok(Envelope.Fail("Failed to delete vehicle", "400", null));
        }
        return Ok(Envelope.Ok("Deleted"));
    }

    [HttpPost("api/transfersvehicletypes/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransfersVehicleTypeMasterDTO>>>> ListVehicleTypes([FromBody] ListTransferMasterRequest body)
    {
        // Same OnlyActive rule as vehicles: false or a missing body lists inactive vehicle types
        // too.
        List<TransfersVehicleTypeMasterDTO> vehicleTypes = await _service.GetVehicleTypes(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<TransfersVehicleTypeMasterDTO>>(vehicleTypes, null));
    }

    [HttpPost("api/transfersvehicletypes")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveVehicleType([FromBody] TransfersVehicleTypeMasterDTO body)
    {
        // Any validation of the vehicle type beyond model binding happens inside the service; the
        // controller only relays its verdict.
        TransferMasterSaveResult result = await _service.SaveVehicleType(body);
        if (!result.Success)
        {
            return Ok(Envelope.Fail(result.Message, "400", null));
        }
        return Ok(Envelope.Ok<SaveResultLong>(new SaveResultLong
        {
            Id = result.Id
        }, result.Message));
    }

    [HttpPost("api/transfersvehicletypes/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleVehicleType(long id)
    {
        bool flag = await _service.ToggleVehicleType(id);
        if (!flag)
        {
            // Failure text is fixed and does not say whether the id was missing or the change was
            // refused.
            return Ok(Envelope.Fail("Failed to toggle vehicle type", "400", null));
        }
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("api/transfersvehicletypes/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteVehicleType(long id)
    {
        bool flag = await _service.DeleteVehicleType(id);
        if (!flag)
        {
            return Ok(Envelope.Fail("Failed to delete vehicle type", "400", null));
        }
        return Ok(Envelope.Ok("Deleted"));
    }

    /// <summary>
    /// Service types repeat the list, save, toggle and delete pattern under their own route prefix;
    /// only the service methods and failure texts differ.
    /// </summary>
    [HttpPost("api/transfersservicetypes/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransfersServiceTypeMasterDTO>>>> ListServiceTypes([FromBody] ListTransferMasterRequest body)
    {
        List<TransfersServiceTypeMasterDTO> serviceTypes = await _service.GetServiceTypes(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<TransfersServiceTypeMasterDTO>>(serviceTypes, null));
    }

    [HttpPost("api/transfersservicetypes")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveServiceType([FromBody] TransfersServiceTypeMasterDTO body)
    {
        TransferMasterSaveResult result = await _service.SaveServiceType(body);
        if (!result.Success)
        {
            // As with the other saves, this failure still returns HTTP 200 with the service's
            // message.
            return Ok(Envelope.Fail(result.Message, "400", null));
        }
        return Ok(Envelope.Ok<SaveResultLong>(new SaveResultLong
        {
            Id = result.Id
        }, result.Message));
    }

    [HttpPost("api/transfersservicetypes/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleServiceType(long id)
    {
        bool flag = await _service.ToggleServiceType(id);
        if (!flag)
        {
            // A client must read the envelope code, not the HTTP status, to detect this failure.
            return Ok(Envelope.Fail("Failed to toggle service type", "400", null));
        }
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("api/transfersservicetypes/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteServiceType(long id)
    {
        bool flag = await _service.DeleteServiceType(id);
        if (!flag)
        {
            return Ok(Envelope.Fail("Failed to delete service type", "400", null));
        }
        return Ok(Envelope.Ok("Deleted"));
    }

    /// <summary>
    /// Product types complete the set with the same behaviour as service types.
    /// </summary>
    [HttpPost("api/transfersproducttypes/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransfersProductTypeMasterDTO>>>> ListProductTypes([FromBody] ListTransferMasterRequest body)
    {
        List<TransfersProductTypeMasterDTO> productTypes = await _service.GetProductTypes(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<TransfersProductTypeMasterDTO>>(productTypes, null));
    }

    [HttpPost("api/transfersproducttypes")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveProductType([FromBody] TransfersProductTypeMasterDTO body)
    {
        TransferMasterSaveResult result = await _service.SaveProductType(body);
        if (!result.Success)
        {
            return Ok(Envelope.Fail(result.Message, "400", null));
        }
        // The returned Id comes straight from the service result and is not checked here.
        return Ok(Envelope.Ok<SaveResultLong>(new SaveResultLong
        {
            Id = result.Id
        }, result.Message));
    }

    [HttpPost("api/transfersproducttypes/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleProductType(long id)
    {
        bool flag = await _service.ToggleProductType(id);
        if (!flag)
        {
            return Ok(Envelope.Fail("Failed to toggle product type", "400", null));
        }
        // Toggle and delete successes return only a short text and no entity data, so a client
        // that needs the new active state must call the list endpoint again.
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("api/transfersproducttypes/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteProductType(long id)
    {
        bool flag = await _service.DeleteProductType(id);
        if (!flag)
        {
            return Ok(Envelope.Fail("Failed to delete product type", "400", null));
        }
        // Reached only when the service returned true for this id.
        return Ok(Envelope.Ok("Deleted"));
    }
}
