/*
 * Contract for special-offer enquiries: list those within a validity date range and delete one by
 * a long id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.SpecialOfferEnquiry;

public interface ISpecialOfferEnquiryRepository
{
    Task<List<SpecialOfferEnquiryDTO>> GetAll(DateTime validFrom, DateTime validTo);
    Task<int> Delete(long idEnquiry);
}
