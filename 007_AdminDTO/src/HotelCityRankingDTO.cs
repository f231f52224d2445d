/*
 * Pairs a city name with an integer ranking, once as a read row and once as a save request that
 * repeats the same three fields rather than inheriting them.
 */
namespace Admin.DTO
{
    public class HotelCityRankingDTO
    {
        public long Id { get; set; }
        public string City { get; set; }
        public int Ranking { get; set; }
    }

    public class HotelCityRankingSaveRequest
    {
        public long Id { get; set; }
        public string City { get; set; }
        public int Ranking { get; set; }
    }
}
