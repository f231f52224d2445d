/*
 * Passes booking status name lookups and saves through to the status repository. List reads every
 * status for a property, and GetByStatus reads one status by transaction status, with an optional
 * property. Save checks its ids before writing. The service holds no state beyond the injected
 * repository and adds no mapping or caching of its own.
 */
using Admin.DataTypes;
using Admin.DTO;
using Admin.Repository.BookingStatusManagement;
using System.Collections.Generic;
using System.Threading.Tasks;
using DtoBookingStatusItem = Admin.DTO.BookingStatusItemDTO;

namespace Admin.Services.BookingStatusManagement
{
    /// <summary>
    /// User-facing orchestration for Booking status management.
    /// </summary>
    public class BookingStatusManagementService : IBookingStatusManagementService
    {
        private readonly IBookingStatusManagementRepository _repository;
       
        public BookingStatusManagementService(
            IBookingStatusManagementRepository repository,
            Microsoft.Extensions.Logging.ILogger<BookingStatusManagementService> logger)
        {
            _repository = repository;           
        }

        /// <summary>
        /// Wraps <see cref="IBookingStatusManagementRepository.GetByProperty"/> for host/UI consumption.
        /// </summary>
        public async Task<List<DtoBookingStatusItem>> List(int propertyId)
        {
            return await _repository.GetByProperty(propertyId);
        }

        /// <summary>
        /// Wraps <see cref="IBookingStatusManagementRepository.GetByTransactionStatus"/>.
        /// </summary>
        public async Task<DtoBookingStatusItem> GetByStatus(int transactionStatus, int? propertyId)
        {
            return await _repository.GetByTransactionStatus(transactionStatus, propertyId);
        }

        /// <summary>
        /// Validates quick inputs, persists via repository, returns true on save success.
        /// </summary>
        public async Task<bool> Save(int propertyId, int transactionStatus, string newName, long currentUserId)
        {
            // A property or status of 0 or below returns false without touching the repository.
            // newName is not checked, so a null or empty name goes through.
            if (propertyId <= 0 || transactionStatus <= 0)
            {
                return false;
            }

            int rows = await _repository.Save(propertyId, transactionStatus, newName);
            // Any positive affected-row count counts as success, so a write that touches 0 rows
            // reports false.
            return rows > 0;
        }
    }
}
