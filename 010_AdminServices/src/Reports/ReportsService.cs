/*
 * Turns repository report rows into column-keyed results with optional column totals, and builds
 * the filter lists that report screens offer. Most report methods fetch rows as a list of
 * column-to-value dictionaries and pass them to BuildResult with a fixed list of columns to total.
 * The look-to-book and API query track reports instead total every numeric column except a skip
 * list. The lookup methods merge fixed option lists with data from the lookup and branch
 * repositories, and one failed source does not cancel the others. The shared state is only the
 * static column-name arrays at the end of the class, which are never changed after initialisation.
 */
namespace Admin.Services.Reports;

using Admin.Models;
using Admin.DTO;
using Admin.Repository.Reports;
using Admin.Repository.Lookup;
using Admin.Repository.IATABranch;
using Microsoft.Extensions.Logging;

/// <summary>
/// Holds no per-request state, so one instance can serve many report calls; every method works only
/// on its arguments and the injected repositories.
/// </summary>
public class ReportsService : IReportsService
{
    /// <summary>
    /// Report rows come from the reports repository, filter options from the lookup repository, and
    /// a single branch record from the branch repository.
    /// </summary>
    private readonly IReportsRepository        _reportsRepository;
    private readonly ILookupRepository         _lookupRepository;
    private readonly IIATABranchRepository     _iataBranchRepository;
    private readonly ILogger<ReportsService>   _logger;

    /// <summary>
    /// The four dependencies are stored as they are given, with no null checks, so each must be a
    /// working instance before any method that uses it is called.
    /// </summary>
    public ReportsService(
        IReportsRepository reportsRepository,
        ILookupRepository lookupRepository,
        IIATABranchRepository iataBranchRepository,
        ILogger<ReportsService> logger)
    {
        _reportsRepository       = reportsRepository;
        _lookupRepository        = lookupRepository;
        _iataBranchRepository    = iataBranchRepository;
        _logger                  = logger;
    }

    /// <summary>
    /// On any exception the error is logged and an empty result is returned, so callers cannot tell
    /// a failed query from a report with no rows. Most report methods below follow this same
    /// pattern.
    /// </summary>
    public async Task<TransactionReportResultDTO> GetTransactionReport(TransactionReportRequestDTO req)
    {
        try
        {
            var rows = await _reportsRepository.GetTransactionReport(req);
            // Transaction rows are totalled over the shared currency columns; only the columns
            // that actually appear in the first row get a total.
            return BuildResult(rows, CurrencyTotalColumns);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetTransactionReport failed");
            return new TransactionReportResultDTO();
        }
    }

    public async Task<TransactionReportResultDTO> GetDailySalesRegister(DailySalesRegisterRequestDTO req)
    {
        try
        {
            var rows = await _reportsRepository.GetDailySalesRegister(req);
            // The daily sales register uses its own column list, which includes refund and
            // cancel-charge columns that the shared currency list lacks.
            return BuildResult(rows, DailySalesTotalColumns);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetDailySalesRegister failed");
            return new TransactionReportResultDTO();
        }
    }

    public async Task<TransactionReportResultDTO> GetSalesReport(SalesReportRequestDTO req)
    {
        try
        {
            var rows = await _reportsRepository.GetSalesReport(req);
            // The sales report totals the camel-cased sales columns such as Price, Markup and
            // NetProfit, and the passenger sales and IBMWatson reports reuse this list.
            return BuildResult(rows, SalesReportCommonTotalColumns);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetSalesReport failed");
            return new TransactionReportResultDTO();
        }
    }

    /// <summary>
    /// Builds a report result from raw rows: the column order is taken from the first row's keys,
    /// then each requested total column that is present is summed over all rows. For example, with
    /// totalCols containing Txn_Total and three rows holding "100.50", 20 and null, the null is
    /// skipped and Totals["Txn_Total"] becomes 120.50.
    /// </summary>
    private static TransactionReportResultDTO BuildResult(List<Dictionary<string, object?>> rows, string[] totalCols)
    {
        var result = new TransactionReportResultDTO { Rows = rows };
        // With no rows there is nothing to read column names from, so Columns and Totals are left
        // as the DTO creates them.
        if (rows.Count == 0) return result;

        // Every row is assumed to have the same keys as the first row, so a key that appears only
        // in later rows is not listed as a column.
        result.Columns = rows[0].Keys.ToList();
        foreach (var col in totalCols)
        {
            // The presence check ignores case, so a configured name such as TOTAL matches a row
            // column named Total; names from the list that do not appear in the rows produce no
            // total at all.
            if (!result.Columns.Contains(col, StringComparer.OrdinalIgnoreCase)) continue;
            decimal sum = 0;
            foreach (var row in rows)
            {
                // A row that lacks the column, or holds null in it, adds nothing to the sum.
                if (!row.TryGetValue(col, out var v) || v is null) continue;
                // Each value is converted to text and parsed as a decimal under the current
                // culture, so numbers, numeric strings and numeric objects count, while text such
                // as "N/A" is quietly skipped.
                if (decimal.TryParse(v.ToString(), out var n)) sum += n;
            }
            // The total is stored under the configured name, not the row's spelling, and it is
            // stored even when no value parsed; a present column with only text values therefore
            // totals 0.
            result.Totals[col] = sum;
        }
        return result;
    }

    /// <summary>
    /// This method and the next have no try/catch, so a repository exception reaches the caller
    /// instead of being logged and replaced by an empty result.
    /// </summary>
    public async Task<List<AirlineReportRowDTO>> GetAirlineReport(AirlineReportRequestDTO req)
        => await _reportsRepository.GetAirlineReport(req);

    public async Task<List<TopClientsReportRowDTO>> GetTopClientsReport(TopClientsReportRequestDTO req)
        => await _reportsRepository.GetTopClientsReport(req);

    /// <summary>
    /// Unlike BuildResult, no fixed column list is used here: every column outside the skip set is
    /// totalled as long as at least one of its values parses as a decimal.
    /// </summary>
    public async Task<TransactionReportResultDTO> GetLookToBookReport(LookToBookReportRequestDTO req)
    {
        try
        {
            var rows = await _reportsRepository.GetLookToBookReport(req);
            var result = new TransactionReportResultDTO { Rows = rows };
            if (rows.Count == 0) return result;

            result.Columns = rows[0].Keys.ToList();
            // These identifier, name and date columns are left out of the totals even when their
            // values parse as numbers, so summed IDs never show up as totals; the comparison
            // ignores case.
            var skip = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "Agency", "AgencyID", "API", "APIID", "SDate", "TransactionTypeID", "UserName" };
            foreach (var col in result.Columns)
            {
                if (skip.Contains(col)) continue;
                // The any flag records whether at least one value parsed, which keeps text-only
                // columns out of Totals instead of showing them with a total of 0.
                decimal sum = 0; bool any = false;
                foreach (var row in rows)
                {
                    if (!row.TryGetValue(col, out var v) || v is null) continue;
                    if (decimal.TryParse(v.ToString(), out var n)) { sum += n; any = true; }
                }
                // For example, a Searches column holding 5, "7" and "x" totals 12, while a Remarks
                // column holding only text gets no Totals entry.
                if (any) result.Totals[col] = sum;
            }
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetLookToBookReport failed");
            return new TransactionReportResultDTO();
        }
    }

    /// <summary>
    /// Returns the fixed payment-mode, transaction-type and status options plus branch and agency
    /// data. The branch and agency loads each run in their own try block, so if one fails the other
    /// is still filled and the fixed lists are always returned.
    /// </summary>
    public async Task<ReportLookupsDTO> GetLookups(int? userBranchId)
    {
        // In these fixed lists, Value -1 stands for "All" in payment modes and statuses, and
        // transaction types have no "All" entry; the filter values a caller sends must match these
        // numbers.
        var result = new ReportLookupsDTO
        {
            PaymentModes = new List<ReportOption>
            {
                new() { Value = -1, Text = "All" },
                new() { Value = 0, Text = "Payment Not Done" },
                new() { Value = 1, Text = "Credit Card" },
                new() { Value = 2, Text = "KNet" },
                new() { Value = 3, Text = "Bank Transfer" },
                new() { Value = 4, Text = "Cash" },
                new() { Value = 5, Text = "Wallet" },
                new() { Value = 6, Text = "Net Banking" },
                new() { Value = 7, Text = "Coupon" },
                new() { Value = 8, Text = "Pay Later" },
            },
            TransactionTypes = new List<ReportOption>
            {
                new() { Value = 1,  Text = "Flight" },
                new() { Value = 2,  Text = "Hotel" },
                new() { Value = 3,  Text = "Package" },
                new() { Value = 4,  Text = "Activity" },
                new() { Value = 5,  Text = "Transfer" },
                new() { Value = 6,  Text = "Bus" },
                new() { Value = 7,  Text = "Train" },
                new() { Value = 8,  Text = "Insurance" },
                new() { Value = 9,  Text = "Visa" },
                new() { Value = 10, Text = "Sports" },
            },
            TransactionStatuses = new List<ReportOption>
            {
                new() { Value = -1, Text = "All" },
                new() { Value = 1,  Text = "Booking Initiated" },
                new() { Value = 2,  Text = "Booked" },
                new() { Value = 3,  Text = "Ticketed" },
                new() { Value = 4,  Text = "Cancelled" },
                new() { Value = 5,  Text = "Refunded" },
                new() { Value = 6,  Text = "Cancel Requested" },
                new() { Value = 7,  Text = "Refund Requested" },
                new() { Value = 8,  Text = "Hold" },
                new() { Value = 9,  Text = "Failed" },
                new() { Value = 10, Text = "Voided" },
                new() { Value = 11, Text = "Amended" },
            },
        };

        try
        {
            // A branch is looked up only for a positive id; null, zero or a negative id leaves
            // Branches as the DTO creates it, and a missing branch adds nothing.
            if (userBranchId.HasValue && userBranchId.Value > 0)
            {
                // Only the branch id and name are copied into the lookup DTO, so the list holds at
                // most this one branch.
                var branch = await _iataBranchRepository.GetIATAbranchesWithID(userBranchId.Value);
                if (branch is not null)
                    result.Branches.Add(new BranchDTO { IATABranchId = branch.IATABranchId, BranchName = branch.BranchName });
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Branch lookup failed");
        }

        // If loading agencies throws, Agencies keeps the value the DTO starts with, and the error
        // is only logged.
        try
        {
            result.Agencies = await _lookupRepository.GetAllAgencies();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Agency lookup failed");
        }

        return result;
    }

    /// <summary>
    /// Builds on GetLookups and adds sales-only options: meta types, source info, sales groups,
    /// branch units and sales channels. Each repository load is guarded on its own, so a failure
    /// leaves only that list at its default.
    /// </summary>
    public async Task<SalesReportLookupsDTO> GetSalesReportLookups(int? userCompanyId)
    {
        // Passing null skips the branch lookup in GetLookups, so the branch list here never holds
        // the user's branch.
        var baseLookups = await GetLookups(null);
        // The base lists are assigned by reference, and MetaTypes uses -1 for "All" while
        // SourceInfoOptions uses 0 for "All".
        var result = new SalesReportLookupsDTO
        {
            PaymentModes     = baseLookups.PaymentModes,
            TransactionTypes = baseLookups.TransactionTypes,
            TransactionStatuses = baseLookups.TransactionStatuses,
            Branches         = baseLookups.Branches,
            Agencies         = baseLookups.Agencies,
            MetaTypes = new List<ReportOption>
            {
                new() { Value = -1, Text = "All" },
                new() { Value = 1,  Text = "Online"  },
                new() { Value = 2,  Text = "Offline" },
                new() { Value = 3,  Text = "Manual"  },
            },
            SourceInfoOptions = new List<ReportOption>
            {
                new() { Value = 0, Text = "All"     },
                new() { Value = 1, Text = "Website" },
                new() { Value = 2, Text = "Android" },
                new() { Value = 3, Text = "IOS"     },
            },
        };

        try { result.SalesGroups = await _lookupRepository.GetSalesGroups(); }
        catch (Exception ex) { _logger.LogError(ex, "SalesGroups lookup failed"); }

        // Branch units are loaded only for a positive company id; otherwise BranchUnits keeps the
        // value the DTO starts with.
        if (userCompanyId.HasValue && userCompanyId.Value > 0)
        {
            try { result.BranchUnits = await _lookupRepository.GetBranchUnitsForCompany(userCompanyId.Value); }
            catch (Exception ex) { _logger.LogError(ex, "BranchUnits lookup failed"); }
        }

        try { result.SalesChannels = await _lookupRepository.GetSalesChannels(); }
        catch (Exception ex) { _logger.LogError(ex, "SalesChannels lookup failed"); }

        return result;
    }

    /// <summary>
    /// On failure the error is logged with the transaction type id, and an empty list is returned
    /// so a dependent dropdown shows no options instead of breaking.
    /// </summary>
    public async Task<List<ApiOptionDTO>> GetApiTypes(int transactionTypeId)
    {
        try
        {
            return await _lookupRepository.GetApiTypes(transactionTypeId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetApiTypes failed for {Type}", transactionTypeId);
            return new List<ApiOptionDTO>();
        }
    }

    /// <summary>
    /// Same guard as GetApiTypes: a failed load logs the company id and returns an empty list.
    /// </summary>
    public async Task<List<BranchUnitOptionDTO>> GetBranchUnitsForCompany(int companyId)
    {
        try
        {
            return await _lookupRepository.GetBranchUnitsForCompany(companyId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetBranchUnitsForCompany failed for {CompanyId}", companyId);
            return new List<BranchUnitOptionDTO>();
        }
    }

    /// <summary>
    /// The compact methods from here on follow one shape: fetch the rows, pass them with a column
    /// list to BuildResult, and on exception log the error and return an empty result.
    /// </summary>
    public async Task<TransactionReportResultDTO> GetBillingReport(BillingReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetBillingReport(req), BillingTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetBillingReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetCustomerInvoiceReport(CustomerInvoiceReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetCustomerInvoiceReport(req), CurrencyTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetCustomerInvoiceReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetPaymentGatewayCommissionReport(PaymentGatewayCommissionRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetPaymentGatewayCommissionReport(req), CurrencyTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetPaymentGatewayCommissionReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetDailyTransactionReport(DailyTransactionReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetDailyTransactionReport(req), CurrencyTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetDailyTransactionReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetAccountSummaryReport(AccountSummaryReportRequestDTO req)
    {
        // Debit, Credit and Balance are all summed, so the Balance total is the sum of each row's
        // balance and is not recomputed from the debit and credit totals.
        try   { return BuildResult(await _reportsRepository.GetAccountSummaryReport(req), AccountSummaryTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetAccountSummaryReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetCancelRefundReport(CancelRefundReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetCancelRefundReport(req), CancelRefundTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetCancelRefundReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetPassengerSalesReport(PassengerSalesReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetPassengerSalesReport(req), SalesReportCommonTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetPassengerSalesReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetStaffReport(StaffReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetStaffReport(req), StaffTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetStaffReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetBookingCountReport(BookingCountReportRequestDTO req)
    {
        // The booking count report totals the per-status count columns, for example adding up
        // Booked across all rows.
        try   { return BuildResult(await _reportsRepository.GetBookingCountReport(req), BookingCountTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetBookingCountReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetSupplierReport(SupplierReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetSupplierReport(req), CurrencyTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetSupplierReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetProductivityHotelReport(ProductivityHotelReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetProductivityHotelReport(req), DailySalesTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetProductivityHotelReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetTopSellingReport(TopSellingReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetTopSellingReport(req), TopSellingTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetTopSellingReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetTopDetailsReport(TopDetailsReportRequestDTO req)
    {
        // The top details report uses the same Count, Total and Amount list as the top selling
        // report.
        try   { return BuildResult(await _reportsRepository.GetTopDetailsReport(req), TopSellingTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetTopDetailsReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetGeographicalReport(GeographicalReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetGeographicalReport(req), GeographicalTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetGeographicalReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetCouponUsageReport(CouponUsageReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetCouponUsageReport(req), CouponUsageTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetCouponUsageReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetRedeemPointReport(RedeemPointReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetRedeemPointReport(req), RedeemPointTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetRedeemPointReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetTargetIncentiveReport(TargetIncentiveReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetTargetIncentiveReport(req), TargetIncentiveTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetTargetIncentiveReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetLoginReport(LoginReportRequestDTO req)
    {
        // With an empty column list BuildResult still fills Rows and Columns but computes no
        // totals; the login lock, search, track URL, baggage insurance, email and WhatsApp reports
        // do the same.
        try   { return BuildResult(await _reportsRepository.GetLoginReport(req), Array.Empty<string>()); }
        catch (Exception ex) { _logger.LogError(ex, "GetLoginReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetLoginLockReport(LoginLockReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetLoginLockReport(req), Array.Empty<string>()); }
        catch (Exception ex) { _logger.LogError(ex, "GetLoginLockReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetLogViewReport(LogViewReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetLogViewReport(req), LogViewTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetLogViewReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetSearchReport(SearchReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetSearchReport(req), Array.Empty<string>()); }
        catch (Exception ex) { _logger.LogError(ex, "GetSearchReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetTrackUrlReport(TrackUrlReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetTrackUrlReport(req), Array.Empty<string>()); }
        catch (Exception ex) { _logger.LogError(ex, "GetTrackUrlReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetScheduleChangeReport(ScheduleChangeReportRequestDTO req)
    {
        try   { return BuildResult(await _reportsRepository.GetScheduleChangeReport(req), ScheduleChangeTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetScheduleChangeReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetSegmentCountReport(SegmentCountReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetSegmentCountReport(req), SegmentCountTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetSegmentCountReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetCargoReport(CargoReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetCargoReport(req), CargoSpaTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetCargoReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetSpaReport(SpaReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetSpaReport(req), CargoSpaTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetSpaReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetOfflineMeetReport(OfflineMeetReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetOfflineMeetReport(req), CargoSpaTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetOfflineMeetReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetBaggageInsuranceReport(BaggageInsuranceReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetBaggageInsuranceReport(req), Array.Empty<string>()); }
        catch (Exception ex) { _logger.LogError(ex, "GetBaggageInsuranceReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetEmailReport(EmailReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetEmailReport(req), Array.Empty<string>()); }
        catch (Exception ex) { _logger.LogError(ex, "GetEmailReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetWhatsAppStatusReport(WhatsAppStatusReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetWhatsAppStatusReport(req), Array.Empty<string>()); }
        catch (Exception ex) { _logger.LogError(ex, "GetWhatsAppStatusReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetTraacsReport(TraacsReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetTraacsReport(req), TraacsTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetTraacsReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetIBMWatsonReport(IBMWatsonReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetIBMWatsonReport(req), SalesReportCommonTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetIBMWatsonReport failed"); return new TransactionReportResultDTO(); }
    }

    /// <summary>
    /// Makes no repository call and awaits nothing: it always returns one row with a notice text
    /// and Supported set to false, and it sets no totals.
    /// </summary>
    public TransactionReportResultDTO GetMetaLookToBookReport(MetaLookToBookReportRequestDTO req, long currentUserId)
    {
        var rows = new List<Dictionary<string, object?>>
        {
            new()
            {
                ["Notice"]    = "Meta Look-to-Book sources data from Elasticsearch — not yet wired in the new backend.",
                ["Supported"] = false,
            }
        };
        // The columns are given explicitly to match the keys of the single notice row, because
        // BuildResult is not used here.
        return new TransactionReportResultDTO
        {
            Rows    = rows,
            Columns = new List<string> { "Notice", "Supported" },
        };
    }

    /// <summary>
    /// Totals work as in GetLookToBookReport: every column outside the same skip set gets a total
    /// if at least one of its values parses as a decimal.
    /// </summary>
    public async Task<TransactionReportResultDTO> GetAPIQueryTrackReport(APIQueryTrackReportRequestDTO req, long currentUserId)
    {
        try
        {
            var rows = await _reportsRepository.GetAPIQueryTrackReport(req);
            var result = new TransactionReportResultDTO { Rows = rows };
            if (rows.Count == 0) return result;

            result.Columns = rows[0].Keys.ToList();
            var skip = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "Agency", "AgencyID", "API", "APIID", "SDate", "TransactionTypeID", "UserName" };
            foreach (var col in result.Columns)
            {
                if (skip.Contains(col)) continue;
                decimal sum = 0; bool any = false;
                foreach (var row in rows)
                {
                    if (!row.TryGetValue(col, out var v) || v is null) continue;
                    if (decimal.TryParse(v.ToString(), out var n)) { sum += n; any = true; }
                }
                if (any) result.Totals[col] = sum;
            }
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetAPIQueryTrackReport failed");
            return new TransactionReportResultDTO();
        }
    }

    public async Task<TransactionReportResultDTO> GetPackageBookingsReport(PackageBookingsReportRequestDTO req, long currentUserId)
    {
        try   { return BuildResult(await _reportsRepository.GetPackageBookingsReport(req), PackageBookingsTotalColumns); }
        catch (Exception ex) { _logger.LogError(ex, "GetPackageBookingsReport failed"); return new TransactionReportResultDTO(); }
    }

    public async Task<TransactionReportResultDTO> GetInventoryPackageManifestReport(InventoryPackageManifestRequestDTO req, long currentUserId)
    {
        try
        {
            // Variant 3 and above totals the stock columns (Stock, SoldStock, AvailableStock);
            // lower variants, including zero and negatives, use the shared currency columns.
            string[] totals = req.Variant >= 3 ? InventoryStockTotalColumns : CurrencyTotalColumns;
            return BuildResult(await _reportsRepository.GetInventoryPackageManifestReport(req), totals);
        }
        catch (Exception ex) { _logger.LogError(ex, "GetInventoryPackageManifestReport failed"); return new TransactionReportResultDTO(); }
    }

    // ─── currency-column totals shared by the currency-driven reports ─────────────────────────────────
    private static readonly string[] CurrencyTotalColumns = {
        "Txn_Total", "Base_Fare", "Tax", "SupplierTotal", "Supplier_Total",
        "Company_Charges", "Airline_Commission", "Company_Discount",
        "Coupon_Discount", "Ticketed_Amount", "Net_Profit"
    };
    /// <summary>
    /// SupplierTotal and Supplier_Total both appear in the shared currency list above, so either
    /// spelling from the repository gets a total.
    /// </summary>
    private static readonly string[] DailySalesTotalColumns = {
        "Base_Fare", "AirLine_Total", "Airline_Commission", "Company_Charges",
        "Company_Discount", "Txn_Total", "Ticketed_Amount", "Refund_Received_From_Airline",
        "Company_Fee", "Refund_Amount", "Net_Profit", "Insurance", "Tax", "SupplierTotal",
        "Cancel_Charge", "Refund_Received_From_Hotel"
    };
    /// <summary>
    /// Besides its camel-cased names, this list also contains Base_Fare with an underscore, and it
    /// is shared by the sales, passenger sales and IBMWatson reports.
    /// </summary>
    private static readonly string[] SalesReportCommonTotalColumns = {
        "Price", "Markup", "Discount", "PromotionalDiscount", "RedeemPointAmount",
        "ReferralRedeemPointAmount", "Insurance", "CurrencyCommission", "Total", "NetProfit",
        "PaymentGatewayCharge", "ActualPrice", "SellingPrice", "CancellationFeeByAPI",
        "CancellationCharge", "RefundedAmount", "ProfitOnCancellation", "CancellationFeeByHotel",
        "TotalSegment", "TotalNoOfTickets", "AdditionalCharges", "AdditionalBaggageMarkup",
        "AdditionalServicePrice", "AdditionalServiceMarkup", "FinalTotalSegemnt", "H2HCharge",
        "AmendCharge", "InstantServiceCharge", "InstantMarkup", "InstantDiscount",
        "InsuranceBookedPrice", "BaggageInsuranceAmt", "SeatCharge", "AgencyCommission",
        "ConvenienceCharge", "SMSCharge", "RefundAmount", "WhatsappCharge",
        "BestValueTicketFee", "Base_Fare"
    };
    /// <summary>
    /// Billing totals use the combined fare-and-tax and tax columns that the billing rows return.
    /// </summary>
    private static readonly string[] BillingTotalColumns = {
        "BaseFare_and_Tax", "Company_Commission", "Company_Discount", "Total_Amount",
        "MisTax", "ServiceTax_and_MarkupTax"
    };
    private static readonly string[] CancelRefundTotalColumns = {
        "TotalAmount", "RefundAmount"
    };
    /// <summary>
    /// These are counts rather than amounts, but they are summed with the same decimal parsing as
    /// money columns.
    /// </summary>
    private static readonly string[] BookingCountTotalColumns = {
        "Booked", "Ticketed", "Cancelled", "Refunded"
    };
    /// <summary>
    /// Each of these short lists only takes effect for the names that appear in the returned rows;
    /// names that are absent are skipped without error.
    /// </summary>
    private static readonly string[] StaffTotalColumns      = { "Total", "TotalAmount" };
    private static readonly string[] AccountSummaryTotalColumns = { "Debit", "Credit", "Balance" };
    private static readonly string[] TopSellingTotalColumns = { "Count", "Total", "Amount" };
    private static readonly string[] CouponUsageTotalColumns = { "TotalAmount", "Discount", "CouponDiscount", "TotalDiscount", "Total" };
    private static readonly string[] RedeemPointTotalColumns = { "RedeemPoint", "RedeemPointAmount", "Amount" };
    private static readonly string[] TargetIncentiveTotalColumns = { "Target", "Achieved", "Incentive", "Amount" };
    private static readonly string[] LogViewTotalColumns     = { "TotalAmount" };
    private static readonly string[] GeographicalTotalColumns = { "Total" };
    private static readonly string[] ScheduleChangeTotalColumns = { "TotalAmount" };
    private static readonly string[] SegmentCountTotalColumns   = { "Segment", "Total", "TotalSegment" };
    /// <summary>
    /// The cargo, spa and offline meet reports share this list of Total, Amount and Price.
    /// </summary>
    private static readonly string[] CargoSpaTotalColumns       = { "Total", "Amount", "Price" };
    private static readonly string[] TraacsTotalColumns         = { "Total", "Amount" };
    private static readonly string[] PackageBookingsTotalColumns = { "TotalAmount", "Total", "Amount", "Price" };
    /// <summary>
    /// These stock columns are chosen only by GetInventoryPackageManifestReport when Variant is 3
    /// or more.
    /// </summary>
    private static readonly string[] InventoryStockTotalColumns  = { "Stock", "SoldStock", "AvailableStock" };
}
