namespace Admin.Repository.HotelCancellationPolicyMarkup
{
    using Admin.DTO;

    /// <summary>
    /// HotelCancellationPolicyMarkup database access over stored procedures with async Dapper.
    /// </summary>
    public interface IHotelCancellationPolicyMarkupRepository
    {
        /// <summary>GetAllHotelCancellationPolicyMarkups with a 0 filter — the full list.</summary>
        Task<List<HotelCancellationPolicyMarkupListRow>> GetList();

        /// <summary>GetAllHotelCancellationPolicyMarkups scoped to one markup — its detail row, or null.</summary>
        Task<HotelCancellationPolicyMarkupDetail?> GetById(long markupId);

        /// <summary>SaveHotelCancellationPolicyMarkup — insert or update. Returns the new/updated MarkupId.</summary>
        Task<long> Save(SaveHotelCancellationPolicyMarkupRequest request, string? userName);

        /// <summary>ToggleHotelCancellationPolicyMarkupActive — flip IsActive. Returns rows affected.</summary>
        Task<int> ToggleActive(long markupId);

        /// <summary>DeleteHotelCancellationPolicyMarkup — returns the procedure's result, 0 when none.</summary>
        Task<int> Delete(long markupId);
    }
}
