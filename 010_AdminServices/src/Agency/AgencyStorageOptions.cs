/*
 * Settings holding filesystem roots and public URL prefixes for agency and invoice logos; the
 * roots default to empty and the URLs to /uploads paths.
 */
using Microsoft.Extensions.Configuration;

namespace Admin.Services.Agency
{
    public class AgencyStorageOptions : IAgencyStorageOptions
    {
        public string AgencyLogoRoot { get; set; } = string.Empty;
        public string AgencyLogoPublic { get; set; } = "/uploads/agency";
        public string InvoiceLogoRoot { get; set; } = string.Empty;
        public string InvoiceLogoPublic { get; set; } = "/uploads/invoice";
    }
}
