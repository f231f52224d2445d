/*
 * The start job: the program starts and its Swagger document lists every controller in the build.
 */
using System.Text.Json;

namespace AdminApi.Tests;

public class StartTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public StartTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Swagger_lists_every_controller()
    {
        // Fetches the v2 Swagger document and collects the tags of every operation under every
        // path into one set.
        var json = await _factory.CreateClient().GetStringAsync("/swagger/v2/swagger.json");
        var tags = JsonDocument.Parse(json).RootElement.GetProperty("paths").EnumerateObject()
            .SelectMany(p => p.Value.EnumerateObject())
            .SelectMany(op => op.Value.GetProperty("tags").EnumerateArray().Select(t => t.GetString()))
            .ToHashSet();
        // Finds each concrete ControllerBase subclass in the program's assembly and drops the last
        // ten characters of its name, the length of "Controller", to get the tag expected in the
        // document.
        var controllers = typeof(Program).Assembly.GetTypes()
            .Where(t => typeof(Microsoft.AspNetCore.Mvc.ControllerBase).IsAssignableFrom(t) && !t.IsAbstract)
            .Select(t => t.Name[..^"Controller".Length]).ToList();
        // The count pins the number of controllers, so adding or removing one means changing 166.
        Assert.Equal(166, controllers.Count);
        Assert.All(controllers, c => Assert.Contains(c, tags));
    }
}
