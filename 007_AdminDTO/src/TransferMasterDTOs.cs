/*
 * Holds the five kinds of transfer master records (cities, vehicles, vehicle types, service types
 * and product types), each carrying its own id, name fields and an IsActive flag, and
 * TransferMasterSaveResult, the shared reply after saving any of them: a success flag, a message
 * and the saved Id.
 */
namespace Admin.DTO
{
    public class TransfersCityMasterDTO
    {
        public long Id { get; set; }
        public string? CountryCode { get; set; }
        public string? CountryName { get; set; }
        public string? CityCode { get; set; }
        public string? CityName { get; set; }
        public int Ranking { get; set; }
        public bool IsActive { get; set; }
    }

    public class TransfersVehicleMasterDTO
    {
        public long TransferVehicleMasterId { get; set; }
        public string? TransferVehicleName { get; set; }
        public string? TransferVehicleNameAr { get; set; }
        public string? Make { get; set; }
        public int PaxNumber { get; set; }
        public int ProductType { get; set; }
        public int VehicleType { get; set; }
        public string? SmallBag { get; set; }
        public string? LargeBag { get; set; }
        public bool IsActive { get; set; }
    }

    public class TransfersVehicleTypeMasterDTO
    {
        public long VehicleTypeMasterId { get; set; }
        public string? VehicleTypeName { get; set; }
        public string? VehicleTypeNameAr { get; set; }
        public bool IsActive { get; set; }
    }

    public class TransfersServiceTypeMasterDTO
    {
        public long IServiceTypeId { get; set; }
        public string? IServiceTypeName { get; set; }
        public bool IsActive { get; set; }
    }

    public class TransfersProductTypeMasterDTO
    {
        public long IProductTypeId { get; set; }
        public string? IProductTypeName { get; set; }
        public bool IsActive { get; set; }
    }

    public class TransferMasterSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }
}
