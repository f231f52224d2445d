/*
 * Validates and forwards package theme edits to the theme repository, returns themes sorted by
 * English name, and wraps save outcomes in SimpleSaveResult messages. Save must pass both name
 * checks before anything is written. Disable and Delete differ only in the flag they pass to
 * DeleteTheme.
 */
using Admin.Repository.PackageMasters;
using Microsoft.Extensions.Logging;

namespace Admin.Services.PackageMasters
{
    public class PackageThemeService : IPackageThemeService
    {
        private readonly IPackageThemeRepository _repository;

        public PackageThemeService(IPackageThemeRepository repository, ILogger<PackageThemeService> logger)
        {
            _repository = repository;
        }

        public async Task<List<Admin.DTO.StaticPackageThemeDTO>> GetAll()
        {
            var list = await _repository.GetThemes(0, false);
            // The sort happens here, in memory, by English theme name, so the order the repository
            // returns does not matter.
            return list.OrderBy(x => x.StaticPackThemeName).ToList();
        }

        public async Task<SimpleSaveResult> Save(SaveThemeRequest req)
        {
            if (string.IsNullOrWhiteSpace(req.Name))
            {
                return SimpleSaveResult.Fail("Theme name is required");
            }

            if (string.IsNullOrWhiteSpace(req.ArabicName))
            {
                return SimpleSaveResult.Fail("Arabic name is required");
            }

            var theme = new Admin.DTO.StaticPackageThemeDTO
            {
                StaticPackageThemeId = req.Id,
                StaticPackThemeName = req.Name.Trim(),
                StaticPackThemeArabicName = req.ArabicName.Trim()
            };

            // A false result is always reported as a duplicate name, since this call has no other
            // failure message.
            var ok = await _repository.SaveTheme(theme);
            if (!ok)
            {
                return SimpleSaveResult.Fail("Theme name already exists");
            }

            return SimpleSaveResult.Ok(req.Id > 0 ? "Updated successfully" : "Saved successfully");
        }

        public async Task<bool> Disable(long id)
        {
            return await _repository.DeleteTheme(id, true);
        }

        public async Task<bool> Delete(long id)
        {
            return await _repository.DeleteTheme(id, false);
        }
    }
}
