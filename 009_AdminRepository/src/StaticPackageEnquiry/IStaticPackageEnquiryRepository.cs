/*
 * Contract for static package enquiries: list those within a validity date range and delete one by
 * long enquiry id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.StaticPackageEnquiry;

public interface IStaticPackageEnquiryRepository
{
    Task<List<StaticPackageEnquiryDTO>> GetAll(DateTime validFrom, DateTime validTo);
    Task<int> Delete(long idEnquiry);
}
