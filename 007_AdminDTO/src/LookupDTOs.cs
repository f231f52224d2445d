/*
 * Defines the code-and-name pairs used to fill the currency and country pickers across the admin
 * forms.
 */
namespace Admin.DTO
{
    public class CurrencyOptionDTO
    {
        public string? CurrencyCode { get; set; }
        public string? Currency { get; set; }
    }

    public class CountryOptionDTO
    {
        public string? CountryCode { get; set; }
        public string? CountryName { get; set; }
    }
}
