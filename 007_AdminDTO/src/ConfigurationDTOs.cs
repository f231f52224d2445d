/*
 * Configuration management: configuration types, settings sections under a type with their
 * key/value rows, the save requests for both, and the save results shown on the screen.
 */
namespace Admin.DTO;

public class ConfigurationTypeDTO
{
    public int IDType { get; set; }
    public string? ConfigurationType { get; set; }
    public string? ConfigurationDesc { get; set; }
    public bool IsActive { get; set; }
}

public class ConfigurationTypeSaveRequest
{
    public int IDType { get; set; }
    public string? ConfigurationType { get; set; }
    public string? ConfigurationDesc { get; set; }
    public bool IsActive { get; set; }
}

public class ConfigurationTypeSaveResult
{
    public bool Success { get; set; }
    public int IDType { get; set; }
    public string? Message { get; set; }
}

public class ConfigurationSettingsDTO
{
    public int IDConfiguration { get; set; }
    public int IDType { get; set; }
    public string? ConfigurationType { get; set; }
    public string? ConfigurationDesc { get; set; }
    public string? SectionName { get; set; }
    public List<ConfigurationKeyDTO> Configuration { get; set; } = new();
}

/// <summary>
/// One key/value row of a settings section.
/// </summary>
public class ConfigurationKeyDTO
{
    public int IDKey { get; set; }
    public string? CKey { get; set; }
    public string? CValue { get; set; }
    public string? CDescription { get; set; }
}

public class ConfigurationSettingsSaveRequest
{
    public int IDType { get; set; }
    public int IDConfiguration { get; set; }
    public string? SectionName { get; set; }
    public List<ConfigurationKeyDTO> Configuration { get; set; } = new();
}

public class ConfigurationSettingsSaveResult
{
    public bool Success { get; set; }
    public int IDConfiguration { get; set; }
    public string? Message { get; set; }
}
