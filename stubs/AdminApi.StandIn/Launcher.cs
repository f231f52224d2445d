/*
 * Starts the real, unchanged AdminApi Program (content root 011_AdminApiControllers) on 127.0.0.1
 * with IDbConnectionFactory replaced by the SQL Server stand-in. The replacement is added through the
 * "HostBuilding" event that the hosting layer raises, so that it runs after Program's own registrations.
 * Arguments are handed on to Program (e.g. --urls http://127.0.0.1:5080); extra seed files through STANDIN_SEED.
 */
using System.Diagnostics;
using System.Reflection;
using Admin.Repository.Connection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using SqlServerStandIn;

var database = new StandInDatabase();
// The checkout is the first folder above the build output, else above the working directory, that holds 011_AdminApiControllers.
var contentRoot = new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() }
    .SelectMany(d => Enumerable.Range(0, 8).Select(up => Path.GetFullPath(Path.Combine(d, string.Concat(Enumerable.Repeat("../", up)), "011_AdminApiControllers"))))
    .First(d => File.Exists(Path.Combine(d, "appsettings.json")));

DiagnosticListener.AllListeners.Subscribe(new HostHook(database));

var programArgs = new List<string> { "--contentRoot", contentRoot, "--applicationName", "AdminApi" };
if (!args.Any(a => a.StartsWith("--urls", StringComparison.OrdinalIgnoreCase))) programArgs.AddRange(new[] { "--urls", "http://127.0.0.1:5080" });
programArgs.AddRange(args);
Console.WriteLine($"SQL Server stand-in in use; content root {contentRoot}");
typeof(IDbConnectionFactory).Assembly.GetType("Program")!.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, new object[] { programArgs.ToArray() });

sealed class HostHook : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object?>>
{
    private readonly StandInDatabase _database;

    public HostHook(StandInDatabase database) => _database = database;

    public void OnNext(DiagnosticListener listener)
    {
        if (listener.Name == "Microsoft.Extensions.Hosting") listener.Subscribe(this);
    }

    public void OnNext(KeyValuePair<string, object?> e)
    {
        if (e.Key == "HostBuilding" && e.Value is IHostBuilder builder)
        {
            builder.ConfigureServices(s => s.AddSingleton<IDbConnectionFactory>(new StandInConnectionFactory(_database)));
        }
    }

    public void OnCompleted() { }
    public void OnError(Exception error) { }
}
