using Admin.DTO;

namespace Admin.Repository.LoyaltyPoints
{
    /// <summary>
    /// LoyaltyPoints database access over stored procedures with async Dapper.
    /// </summary>
    public interface ILoyaltyPointsRepository
    {
        /// <summary>GetLoyaltyPoints — list, optionally filtered by branch/agency/type.</summary>
        Task<List<LoyaltyPointsRow>> GetList(
            int iataBranchId, int agencyId, int transactionTypeId,
            bool showCurrent, bool showPrevious, int loyaltyType);

        /// <summary>GetLoyaltyPointsbyId — a single loyalty rule by id.</summary>
        Task<LoyaltyPointsRow?> GetById(long loyaltyId);

        /// <summary>InsertLoyalties — insert or update a loyalty rule. Returns the new/updated id.</summary>
        Task<long> Save(SaveLoyaltyPointsRequest request);

        /// <summary>DeleteLoyalityPoint — hard delete or disable a loyalty rule.</summary>
        Task<int> DeleteOrDisable(long loyaltyId, bool disable);
    }
}
