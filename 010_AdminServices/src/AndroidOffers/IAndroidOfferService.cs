/*
 * Lists app offer banners, optionally only active ones, and fetches them. Saves, toggles and
 * deletes by offer id all return the same MobileOfferSaveResult shape.
 */
using Admin.DTO;

namespace Admin.Services.AndroidOffers;

/// <summary>
/// Android Offers Banner management for the DORSARIO v12 Admin Panel.
/// Manages promotional banners shown in the Android app home carousel.
/// </summary>
public interface IAndroidOfferService
{
    Task<List<MobileOfferDTO>> GetAll(bool onlyActive);
    Task<MobileOfferDTO?> GetById(long offerId);
    Task<MobileOfferSaveResult> Save(MobileOfferSaveRequest req);
    Task<MobileOfferSaveResult> Toggle(long offerId);
    Task<MobileOfferSaveResult> Delete(long offerId);
}
