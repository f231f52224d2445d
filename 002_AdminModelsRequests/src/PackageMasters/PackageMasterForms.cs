/*
 * Multipart forms posted by the package master screens (category, city, country, region, style):
 * each carries the record's id and names, the current image reference and an optional new image
 * file. MasterSaveResponse is the reply after saving any of them, carrying the stored image
 * reference.
 */
using Microsoft.AspNetCore.Http;

namespace Admin.Uploads.Models.PackageMasters;

public class CategoryFormDTO
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? ArabicName { get; set; }
    public string? ImageUrl { get; set; }
    public IFormFile? Image { get; set; }
}

public class CityFormDTO
{
    public int CityId { get; set; }
    public string? CityName { get; set; }
    public string? CityArabic { get; set; }
    public string? ImageUrl { get; set; }
    public IFormFile? Image { get; set; }
}

public class CountryFormDTO
{
    public int CountryId { get; set; }
    public string? CountryName { get; set; }
    public string? CountryArabic { get; set; }
    public string? ImageUrl { get; set; }
    public IFormFile? Image { get; set; }
}

public class RegionFormDTO
{
    public int RegionId { get; set; }
    public string? Name { get; set; }
    public string? ArabicName { get; set; }
    public string? ImageUrl { get; set; }
    public IFormFile? Image { get; set; }
}

public class StyleFormDTO
{
    public long Id { get; set; }
    public string? Name { get; set; }
    public string? ArabicName { get; set; }
    public string? ImageUrl { get; set; }
    public IFormFile? Image { get; set; }
}

public class MasterSaveResponse
{
    public string? ImageUrl { get; set; }
}
