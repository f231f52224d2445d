/*
 * Passes city ranking calls through to the repository, adding only argument guards. A non-positive
 * id or a missing city gives null or false without a repository call. No exceptions are caught
 * here, so repository errors reach the caller.
 */
using Admin.DTO;
using Admin.Repository.HotelCityRanking;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.HotelCityRanking
{
    public class HotelCityRankingService : IHotelCityRankingService
    {
        private readonly IHotelCityRankingRepository _repo;

        public HotelCityRankingService(IHotelCityRankingRepository repository, ILogger<HotelCityRankingService> logger)
        {
            _repo = repository;
        }

        public async Task<List<HotelCityRankingDTO>> List()
        {
            return await _repo.List();
        }

        public async Task<HotelCityRankingDTO> GetById(long id)
        {
            // An id of zero or below returns null without a query, so callers must handle null.
            return id > 0 ? await _repo.GetById(id) : null;
        }

        public async Task<bool> Save(HotelCityRankingSaveRequest req, long currentUserId)
        {
            // A null request or a blank city fails before the repository is reached. Otherwise
            // success means the repository returned a value above zero.
            if (req == null) return false;
            if (string.IsNullOrWhiteSpace(req.City)) return false;
            return await _repo.Save(req) > 0;
        }

        public async Task<bool> Reset(long id, long currentUserId)
        {
            // The && short-circuits, so an id of zero or below returns false and Reset is never
            // called. Otherwise success means a repository result above zero.
            return id > 0 && await _repo.Reset(id) > 0;
        }
    }
}
