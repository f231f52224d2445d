/*
 * Reads, adds and removes homepage slider images through stored procedures. Each call opens its
 * own connection from the factory and disposes it when done, so calls share no state and can run
 * in any order. Every database exception is caught and logged as a warning, and the caller gets an
 * empty list, false or 0 instead of an exception.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Admin.Repository.DbCommandExecutor;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.ImageSlides;

public class ImageSlideRepository : IImageSlideRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<ImageSlideRepository> _logger;

    public ImageSlideRepository(IDbConnectionFactory cf, ILogger<ImageSlideRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<ImageSlideDTO>> GetAll()
    {
        try
        {
            using var c = _cf.Create();
            var rows = await c.QueryAsync("SelectAllSliderImages",
                    commandType: CommandType.StoredProcedure);

            // Each untyped Dapper row is read as a column dictionary. Id falls back to the
            // SliderImageId column when the Id lookup gives 0, and ImageName falls back to ImgName
            // when the ImageName lookup gives null.
            return rows.Cast<IDictionary<string, object>>().ToList().Select(d => new ImageSlideDTO
            {
                Id        = RowAccess.GetLong(d, "Id") != 0
                                ? RowAccess.GetLong(d, "Id")
                                : RowAccess.GetLong(d, "SliderImageId"),
                ImageName = RowAccess.GetString(d, "ImageName") ?? RowAccess.GetString(d, "ImgName"),
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAllSliderImages failed");
            return new List<ImageSlideDTO>();
        }
    }

    public async Task<bool> Insert(string imageName)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // A null name is sent as an empty string, not as a database null.
            p.Add("@ImgName", imageName ?? string.Empty, DbType.String);
            var rows = await c.ExecuteAsync("InsertSliderImages",
                    param: p, commandType: CommandType.StoredProcedure);
            // The affected-row count decides the result: 0 or more gives true, and a negative
            // count gives false.
            return rows >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertSliderImages failed for ImageName={ImageName}", imageName);
            return false;
        }
    }

    public async Task<int> Delete(long id)
    {
        // An id of zero or below returns 0 without opening a connection, the same result as a
        // delete that matched nothing.
        if (id <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@id", id, DbType.Int64);
            return await c.ExecuteAsync("DeleteSlideImagesByID",
                                        param: p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteSlideImagesByID failed for Id={Id}", id);
            return 0;
        }
    }
}
