/*
 * Reads group booking enquiries from stored procedures into DTOs and writes them back through a
 * single save procedure. GetAll runs the filtered list query and maps each row through Map. When
 * asked, it reuses the same open connection to attach hotels and flights to each enquiry. GetById
 * is GetAll narrowed to one id with nested data, and Save combines a few editable values from the
 * request with the rest of the stored enquiry. Every public method catches its own exceptions,
 * logs a warning and returns an empty list, null or 0 instead of throwing.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using static Admin.Repository.InventoryGroupBookingEnquiry.RowAccess;

namespace Admin.Repository.InventoryGroupBookingEnquiry
{
    /// <summary>
    /// Holds no state besides the injected connection factory and logger, so each public call opens
    /// and disposes its own connection.
    /// </summary>
    public class InventoryGroupBookingEnquiryRepository : IInventoryGroupBookingEnquiryRepository
    {
        private readonly IDbConnectionFactory _db;
        private readonly ILogger<InventoryGroupBookingEnquiryRepository> _logger;

        public InventoryGroupBookingEnquiryRepository(IDbConnectionFactory cf,
            ILogger<InventoryGroupBookingEnquiryRepository> logger)
        { _db = cf; _logger = logger; }

        /// <summary>
        /// All six filters are passed to the procedure unchanged, and how zero or null values
        /// filter is decided there. Nested loading adds one extra round trip for each returned
        /// enquiry.
        /// </summary>
        public async Task<List<InventoryGroupBookingEnquiryDTO>> GetAll(
            long groupEnqId, int status, int priority, int assignAgencyId, int assignUserId,
            string? email, bool includeNested)
        {
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@GroupEnqId", groupEnqId, DbType.Int64);
                p.Add("@GroupEnquiryStatus", status, DbType.Int32);
                p.Add("@GroupBookingEnqPriority", priority, DbType.Int32);
                p.Add("@AssignAgencyId", assignAgencyId, DbType.Int32);
                p.Add("@AssignUserId", assignUserId, DbType.Int32);
                p.Add("@FilterEmail", email, DbType.String);

                // Rows come back as dynamic records and are cast to dictionaries so Map can read
                // columns by name. Dapper buffers them by default, so this reader is closed before
                // the nested queries below reuse the connection.
                var rows = (await c.QueryAsync("GetInventoryGroupBookingEnquiry", p, commandType: CommandType.StoredProcedure))
                    .Cast<IDictionary<string, object>>().Select(Map).ToList();

                if (includeNested)
                {
                    // Enquiries are loaded one at a time and awaited in sequence on the same
                    // connection. A failure for one enquiry is logged inside
                    // PopulateHotelsAndFlights and does not drop the other rows.
                    foreach (var dto in rows)
                        await PopulateHotelsAndFlights(c, dto);
                }
                return rows;
            }
            catch (Exception ex)
            {
                // Any failure, including opening the connection or mapping a row, yields an empty
                // list, so callers see the same result for no matches and for an error.
                _logger.LogWarning(ex, "GetInventoryGroupBookingEnquiry failed");
                return new();
            }
        }

        public async Task<InventoryGroupBookingEnquiryDTO?> GetById(long groupEnqId)
        {
            // Ids of zero or below return null without touching the database.
            if (groupEnqId <= 0) return null;
            // The other filters are passed as zero with a null email. The first returned row is
            // taken, and null comes back when nothing matches or GetAll failed.
            return (await GetAll(groupEnqId, 0, 0, 0, 0, null, includeNested: true)).FirstOrDefault();
        }

        public async Task<List<InventoryGroupBookingEnquiryHistoryDTO>> GetHistory(long groupEnqId)
        {
            // A non-positive id returns an empty list without querying.
            if (groupEnqId <= 0) return new();
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@GroupEnqId", groupEnqId, DbType.Int64);
                var rows = await c.QueryAsync("GetGroupBookingEnqHistoryByID", p, commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object>>().Select(MapHistory).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetGroupBookingEnqHistoryByID failed for id={Id}", groupEnqId);
                return new();
            }
        }

        /// <summary>
        /// Only priority and status come straight from the request. Next follow-up and remarks take
        /// the request value unless it is null, and everything else, including traveller details,
        /// is copied from existing. A null existing throws inside the try, so the method returns 0.
        /// </summary>
        public async Task<long> Save(InventoryGroupBookingEnquirySaveRequest req,
                                     InventoryGroupBookingEnquiryDTO existing, string? enqUserId)
        {
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@GroupEnqId", req.GroupEnqId, DbType.Int64);
                p.Add("@GroupEnqUserId", enqUserId, DbType.String);
                p.Add("@GroupBookingType", existing.GroupBookingType, DbType.Int32);
                p.Add("@GroupBookingEnqPriority", req.GroupBookingEnqPriority, DbType.Int32);
                p.Add("@GroupEnqAgencyId", existing.GroupEnqAgencyId, DbType.Int32);
                p.Add("@SalesChanel", existing.SalesChanel, DbType.Int32);
                p.Add("@GroupEnquiryType", existing.GroupEnquiryType, DbType.Int32);
                // A trailing comma is stripped, so "1,2," is sent as "1,2"; a null addon list
                // stays null.
                p.Add("@GroupEnquiryAddons", existing.GroupEnquiryAddons?.TrimEnd(','), DbType.String);
                p.Add("@AssignMainBranchId", existing.AssignMainBranchId, DbType.Int32);
                p.Add("@AssignUserId", existing.AssignUserId, DbType.Int32);
                p.Add("@AssignUserName", existing.AssignUserName, DbType.String);
                p.Add("@GroupEnquiryStatus", req.GroupEnquiryStatus, DbType.Int32);
                // The modification time is set here in UTC rather than taken from either object.
                p.Add("@ModifiedDate", DateTime.UtcNow, DbType.DateTime);
                p.Add("@AssignAgencyId", existing.AssignAgencyId, DbType.Int32);
                p.Add("@NextFollowUpDate", req.NextFollowUpDate ?? existing.NextFollowUpDate, DbType.DateTime);
                p.Add("@Remarks", req.Remarks ?? existing.Remarks, DbType.String);
                p.Add("@IsNonStop", existing.IsNonStop, DbType.Boolean);
                p.Add("@IsPassportRequired", existing.IsPassportRequired, DbType.Boolean);

                // With no stored traveller details, a fresh GroupEnquiryPaxDTO supplies its
                // default values, so the procedure still receives every traveller parameter.
                var pax = existing.PaxDetails ?? new GroupEnquiryPaxDTO();
                p.Add("@Title", pax.Title, DbType.String);
                p.Add("@Firstname", pax.Firstname, DbType.String);
                p.Add("@Middlename", pax.Middlename, DbType.String);
                p.Add("@Lastname", pax.Lastname, DbType.String);
                p.Add("@PhoneNoCode", pax.PhoneNoCode, DbType.String);
                p.Add("@PhoneNo", pax.PhoneNo, DbType.String);
                p.Add("@PaxEmail", pax.PaxEmail, DbType.String);
                p.Add("@Comments", pax.Comments, DbType.String);
                p.Add("@AdultCount", pax.AdultCount, DbType.Int32);
                p.Add("@ChildCount", pax.ChildCount, DbType.Int32);
                p.Add("@InfantCount", pax.InfantCount, DbType.Int32);
                p.Add("@NationalityCode", pax.NationalityCode, DbType.String);
                p.Add("@CountryCode", pax.CountryCode, DbType.String);
                p.Add("@PassportNumber", pax.PassportNumber, DbType.String);
                p.Add("@PassportExpiry", pax.PassportExpiry, DbType.DateTime);
                p.Add("@IssuingCountry", pax.IssuingCountry, DbType.String);
                p.Add("@CivilId", pax.CivilId, DbType.String);

                // Returns the procedure's scalar as the enquiry id. A null scalar becomes 0, the
                // same value returned on failure.
                return await c.ExecuteScalarAsync<long?>("SaveInventoryGroupBookingEnquiry",
                    p, commandType: CommandType.StoredProcedure) ?? 0;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SaveInventoryGroupBookingEnquiry failed for id={Id}", req.GroupEnqId);
                return 0;
            }
        }

        /// <summary>
        /// Uses the caller's connection as passed and neither opens nor disposes it, so it must run
        /// inside the caller's using scope.
        /// </summary>
        private async Task PopulateHotelsAndFlights(System.Data.IDbConnection c, InventoryGroupBookingEnquiryDTO row)
        {
            try
            {
                var p = new DynamicParameters();
                p.Add("@GroupEnqId", row.GroupEnqId, DbType.Int64);
                // The result sets are read in the order hotels, flight header, flight legs, and
                // this must match the procedure's output. Disposing multi at the end of the call
                // closes it before the next enquiry queries the same connection.
                using var multi = await c.QueryMultipleAsync("GetInventoryGroupBookingEnquiryHotelsAndFlights",
                    p, commandType: CommandType.StoredProcedure);

                row.Hotels = (await multi.ReadAsync())
                    .Cast<IDictionary<string, object>>().Select(MapHotel).ToList();

                // Only the first header row is used; any further rows in that set are ignored.
                var flightHeaderRow = (await multi.ReadAsync()).Cast<IDictionary<string, object>>().FirstOrDefault();
                var flightLegs = (await multi.ReadAsync()).Cast<IDictionary<string, object>>()
                    .Select(MapFlightLeg).ToList();

                // A flight is attached only when there is a header or at least one leg. For
                // example, no header and two legs gives CabinClass 0, PreferredAirline null and
                // both legs. With neither, Flight keeps its initial value.
                if (flightHeaderRow != null || flightLegs.Count > 0)
                    row.Flight = new GroupEnquiryFlightDTO
                    {
                        CabinClass = flightHeaderRow == null ? 0 : GetInt(flightHeaderRow, "CabinClass"),
                        PreferredAirline = flightHeaderRow == null ? null! : GetString(flightHeaderRow, "PreferredAirline"),
                        FlightDetails = flightLegs,
                    };
            }
            catch (Exception ex)
            {
                // If hotels were assigned before a later read failed, they stay on the row while
                // Flight is left unchanged.
                _logger.LogWarning(ex, "GetInventoryGroupBookingEnquiryHotelsAndFlights failed for id={Id}", row.GroupEnqId);
            }
        }

        /// <summary>
        /// Builds one enquiry from one flat row. Traveller columns are read from the same row, so
        /// PaxDetails is always non-null after mapping, while Hotels and Flight are left for
        /// PopulateHotelsAndFlights.
        /// </summary>
        private static InventoryGroupBookingEnquiryDTO Map(IDictionary<string, object> d) => new()
        {
            GroupEnqId = GetLong(d, "GroupEnqId"),
            GroupEnqUserId = GetString(d, "GroupEnqUserId"),
            GroupBookingType = GetInt(d, "GroupBookingType"),
            GroupBookingEnqPriority = GetInt(d, "GroupBookingEnqPriority"),
            GroupEnqAgencyId = GetInt(d, "GroupEnqAgencyId"),
            SalesChanel = GetInt(d, "SalesChanel"),
            GroupEnquiryType = GetInt(d, "GroupEnquiryType"),
            GroupEnquiryAddons = GetString(d, "GroupEnquiryAddons"),
            AssignMainBranchId = GetInt(d, "AssignMainBranchId"),
            AssignUserId = GetInt(d, "AssignUserId"),
            GroupEnquiryStatus = GetInt(d, "GroupEnquiryStatus"),
            NextFollowUpDate = GetDateTime(d, "NextFollowUpDate"),
            AssignAgencyId = GetInt(d, "AssignAgencyId"),
            AssignUserName = GetString(d, "AssignUserName"),
            ModifiedDate = GetDateTime(d, "ModifiedDate"),
            IsNonStop = GetBool(d, "IsNonStop"),
            IsPassportRequired = GetBool(d, "IsPassportRequired"),
            CreateDate = GetDateTime(d, "CreateDate"),
            Remarks = GetString(d, "Remarks"),
            PaxDetails = new GroupEnquiryPaxDTO
            {
                Title = GetString(d, "Title"),
                Firstname = GetString(d, "Firstname"),
                Middlename = GetString(d, "Middlename"),
                Lastname = GetString(d, "Lastname"),
                AdultCount = GetInt(d, "AdultCount"),
                ChildCount = GetInt(d, "ChildCount"),
                InfantCount = GetInt(d, "InfantCount"),
                PaxEmail = GetString(d, "PaxEmail"),
                PhoneNo = GetString(d, "PhoneNo"),
                PhoneNoCode = GetString(d, "PhoneNoCode"),
                NationalityCode = GetString(d, "NationalityCode"),
                CountryCode = GetString(d, "CountryCode"),
                Comments = GetString(d, "Comments"),
                PassportNumber = GetString(d, "PassportNumber"),
                PassportExpiry = GetDateTime(d, "PassportExpiry"),
                IssuingCountry = GetString(d, "IssuingCountry"),
                CivilId = GetString(d, "CivilId"),
            },
        };

        /// <summary>
        /// Nights use the NumberOfNight column and fall back to NumberOfNights only when it reads
        /// as 0. For example, a row with 0 and 3 gives 3.
        /// </summary>
        private static GroupEnquiryHotelDetailDTO MapHotel(IDictionary<string, object> d) => new()
        {
            CheckInDate = GetDateTime(d, "CheckInDate"),
            CheckOutDate = GetDateTime(d, "CheckOutDate"),
            City = GetString(d, "City"),
            NumberOfNights = GetInt(d, "NumberOfNight") != 0 ? GetInt(d, "NumberOfNight") : GetInt(d, "NumberOfNights"),
            Rating = GetInt(d, "Rating"),
        };

        private static GroupEnquiryFlightLegDTO MapFlightLeg(IDictionary<string, object> d) => new()
        {
            Source = GetString(d, "Source"),
            Destination = GetString(d, "Destination"),
            TravelDate = GetDateTime(d, "TravelDate"),
        };

        /// <summary>
        /// Reads both the history row id and the enquiry id, plus the status, priority, remarks,
        /// assignee name and dates from the same row.
        /// </summary>
        private static InventoryGroupBookingEnquiryHistoryDTO MapHistory(IDictionary<string, object> d) => new()
        {
            GroupBookingEnqHistoryId = GetLong(d, "GroupBookingEnqHistoryId"),
            GroupEnqId = GetLong(d, "GroupEnqId"),
            GroupEnqUserId = GetString(d, "GroupEnqUserId"),
            GroupEnquiryStatus = GetInt(d, "GroupEnquiryStatus"),
            GroupBookingEnqPriority = GetInt(d, "GroupBookingEnqPriority"),
            Remarks = GetString(d, "Remarks"),
            AssignUserName = GetString(d, "AssignUserName"),
            ModifiedDate = GetDateTime(d, "ModifiedDate"),
            NextFollowUpDate = GetDateTime(d, "NextFollowUpDate"),
        };
    }
}
