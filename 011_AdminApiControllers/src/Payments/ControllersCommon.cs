/*
 * Declares the AdminApi.Controllers.Common namespace that the pay-later, payment credentials and
 * wallet deduction controllers import. It holds no types: the envelope those controllers answer
 * with (ApiResponse, Envelope, SaveResult) lives in Admin.Models.Common.
 */
namespace AdminApi.Controllers.Common
{
}
