/*
 * Image uploads with AppSettings:UseAWSForImageUpload on: the program writes through S3Service to
 * moto's S3 server (the S3 stand-in), started here on a free 127.0.0.1 port and reached by the AWS
 * SDK through AWS_ENDPOINT_URL_S3.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Amazon.Runtime;
using Amazon.S3;

namespace AdminApi.Tests;

/// <summary>
/// xUnit builds this once as a class fixture. Its constructor blocks until moto answers and the
/// bucket exists, and Dispose stops the server.
/// </summary>
public sealed class MotoS3 : IDisposable
{
    public const string Bucket = "admin-media";
    private readonly Process _moto;
    public string Endpoint { get; }

    public MotoS3()
    {
        // Binding to port 0 lets the system choose a free port, which is read and then released so
        // that moto_server can bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Endpoint = $"http://127.0.0.1:{port}";
        _moto = Process.Start(new ProcessStartInfo("moto_server", $"-H 127.0.0.1 -p {port}") { RedirectStandardOutput = true, RedirectStandardError = true })!;
        using var http = new HttpClient();
        // This polls every 100 ms until moto answers. Once i reaches 100, the filter stops
        // matching and the failure ends the fixture.
        for (var i = 0; ; i++)
        {
            try { http.GetAsync(Endpoint).Wait(); break; }
            catch when (i < 100) { Thread.Sleep(100); }
        }
        // The AWS SDK reads this variable, so S3 clients created afterwards send their calls to
        // moto.
        Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL_S3", Endpoint);
        // Uploads need the bucket to exist first.
        Client.PutBucketAsync(Bucket).Wait();
    }

    public AmazonS3Client Client => new(new BasicAWSCredentials("test", "test"),
        new AmazonS3Config { ServiceURL = Endpoint, ForcePathStyle = true, AuthenticationRegion = "us-east-1" });

    public void Dispose()
    {
        // Kill(true) also ends any child processes of moto.
        _moto.Kill(true);
        _moto.Dispose();
    }
}

public class S3AdminApiFactory : AdminApiFactory
{
    /// <summary>
    /// These settings turn on the S3 upload path with the fixture's bucket and the test keys.
    /// </summary>
    protected override IDictionary<string, string?> Settings => new Dictionary<string, string?>
    {
        ["AppSettings:UseAWSForImageUpload"] = "true",
        ["AppSettings:AWSBucketName"] = MotoS3.Bucket,
        ["AppSettings:AWSAccessKey"] = "test",
        ["AppSettings:AWSSecretKey"] = "test",
        ["AppSettings:AWSRegionEndPoint"] = "USEast1",
    };
}

public class S3UploadTests : IClassFixture<MotoS3>, IClassFixture<S3AdminApiFactory>
{
    private readonly MotoS3 _s3;
    private readonly S3AdminApiFactory _factory;

    public S3UploadTests(MotoS3 s3, S3AdminApiFactory factory)
    {
        _s3 = s3;
        _factory = factory;
    }

    [Fact]
    public async Task Region_image_goes_to_the_bucket_and_the_answer_is_its_S3_url()
    {
        var client = await _factory.SignIn();
        using var form = new MultipartFormDataContent
        {
            { new StringContent("0"), "RegionId" },
            { new StringContent("Gulf"), "Name" },
            { new StringContent("الخليج"), "ArabicName" },
            { new ByteArrayContent(Http.Png), "Image", "gulf.png" },
        };
        var response = await client.PostAsync("/api/region/save", form);
        var text = await response.Content.ReadAsStringAsync();
        Assert.Contains("\"success\":true", text);
        var url = System.Text.Json.JsonDocument.Parse(text).RootElement.GetProperty("data").GetProperty("imageUrl").GetString()!;

        var objects = await _s3.Client.ListObjectsV2Async(new Amazon.S3.Model.ListObjectsV2Request { BucketName = MotoS3.Bucket });
        // The save must add exactly one object to the bucket.
        var key = Assert.Single(objects.S3Objects).Key;
        Assert.StartsWith("StaticPackageRegion/", key);
        // The expected answer is the amazonaws URL built from the bucket and region, not the moto
        // endpoint that stored the object.
        Assert.Equal($"https://{MotoS3.Bucket}.s3.us-east-1.amazonaws.com/{key}", url);
    }
}
