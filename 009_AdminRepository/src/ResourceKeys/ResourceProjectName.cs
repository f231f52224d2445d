/*
 * Holds the resource project name, using "Project Name" when the configured value is blank.
 */
namespace Admin.Repository.ResourceKeys;

public class ResourceProjectName : IResourceProjectName
{
    public ResourceProjectName(string configured) => Value = string.IsNullOrWhiteSpace(configured) ? "Project Name" : configured;
    public string Value { get; }
}
