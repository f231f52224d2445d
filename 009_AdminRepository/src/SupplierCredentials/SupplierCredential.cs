/*
 * Holds plain records for supplier login settings: one shape for a stored key and value row and
 * one for a save request.
 */
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.SupplierCredentials
{
    public class SupplierKeyValueRowDTO
    {
        public int CredentialID { get; set; }
        /// <summary>
        /// These strings have no initial value and stay null until assigned.
        /// </summary>
        public string Key { get; set; }
        public string Value { get; set; }
        public int APIId { get; set; }
        public int HapId { get; set; }
        public string BranchName { get; set; }
        public int BranchId { get; set; }
    }

    public class SupplierKeyValueSaveDTO
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public int APIId { get; set; }
        public int HapId { get; set; }
        public string HapCode { get; set; }
        public int Flag { get; set; }
    }
}
