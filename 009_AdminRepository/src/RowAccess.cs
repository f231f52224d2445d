/*
 * Turns the dictionary-shaped rows that Dapper returns for untyped queries into typed values for
 * the repository mappers. Every public getter first resolves the column through TryGet, which
 * tries an exact key and then a case-insensitive scan, and treats a missing column, null and
 * DBNull alike. The numeric getters try System.Convert first and, if that throws, parse the
 * value's text with the invariant culture. The non-nullable variants collapse any failure to the
 * type's default. Apart from one read-only culture nothing here holds state, so the methods can be
 * called in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Admin.DataTypes.Constants;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository
{
    /// <summary>
    /// Provider-agnostic access to a row materialised from a stored-procedure
    /// result set. Column labels are matched case-insensitively and values
    /// are converted defensively.
    /// </summary>
    /// <remarks>
    /// <ul>
    ///   <li>A missing column returns null / <c>false</c> / 0 — never throws.</li>
    ///   <li><c>DBNull</c> readings map to null / fallback / 0.</li>
    ///   <li><c>GetBool</c> accepts a bit/int as well as <c>"true"</c> / <c>"false"</c>.</li>
    /// </ul>
    /// </remarks>
    public static class RowAccess
    {
        /// <summary>
        /// Day-first culture used only as the second parse attempt in GetDateTime, after the
        /// invariant, month-first attempt has failed.
        /// </summary>
        private static readonly CultureInfo DayFirst = CultureInfo.GetCultureInfo("en-GB");

        /// <summary>
        /// The exact lookup is tried first because it is a single hash probe, and only a miss walks
        /// every entry. So a row holding both Id and ID returns the exact match; otherwise the
        /// first case-insensitive match in enumeration order wins.
        /// </summary>
        private static bool TryGet(IDictionary<string, object> d, string col, out object value)
        {
            if (d.TryGetValue(col, out value))
            {
                return true;
            }

            foreach (var pair in d)
            {
                if (string.Equals(pair.Key, col, StringComparison.OrdinalIgnoreCase))
                {
                    value = pair.Value;
                    return true;
                }
            }

            // A miss yields false with null, which every getter treats the same as a DBNull cell.
            value = null;
            return false;
        }

        public static string GetString(this IDictionary<string, object> d, string col)
        {
            if (!TryGet(d, col, out var raw) || raw == null || raw is DBNull)
            {
                return null;
            }
            // Convert.ToString uses the current culture, so a decimal or date cell comes back in
            // that culture's format.
            return Convert.ToString(raw);
        }

        public static int GetInt(this IDictionary<string, object> d, string col)
        {
            // A missing, null or unparseable cell collapses to 0, so callers cannot tell those
            // cases from a real zero; use GetIntOrNull when that matters.
            return d.GetIntOrNull(col).GetValueOrDefault();
        }

        public static int? GetIntOrNull(this IDictionary<string, object> d, string col)
        {
            if (!TryGet(d, col, out var raw) || raw == null || raw is DBNull)
            {
                return null;
            }
            try
            {
                // Handles numeric and bool cells directly. A double such as 2.5 is rounded to
                // even, giving 2, and a long beyond Int32 throws OverflowException into the
                // fallback.
                return Convert.ToInt32(raw);
            }
            catch
            {
                // Second chance for text that Convert rejects: "1,234" fails Convert.ToInt32 but
                // parses here as 1234, because NumberStyles.Any allows thousands separators. An
                // out-of-range value fails here too and yields null.
                return int.TryParse(Convert.ToString(raw), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsed)
                    ? parsed
                    : (int?)null;
            }
        }

        public static long GetLong(this IDictionary<string, object> d, string col)
        {
            return d.GetLongOrNull(col).GetValueOrDefault();
        }

        public static long? GetLongOrNull(this IDictionary<string, object> d, string col)
        {
            if (!TryGet(d, col, out var raw) || raw == null || raw is DBNull)
            {
                return null;
            }
            try
            {
                return Convert.ToInt64(raw);
            }
            catch
            {
                // Same fallback as GetIntOrNull, widened to Int64.
                return long.TryParse(Convert.ToString(raw), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsed)
                    ? parsed
                    : (long?)null;
            }
        }

        public static bool GetBool(this IDictionary<string, object> d, string col)
        {
            // A missing or unreadable flag reads as false.
            return d.GetBoolOr(col, false);
        }

        public static bool GetBoolOr(this IDictionary<string, object> d, string col, bool fallback)
        {
            if (!TryGet(d, col, out var raw) || raw == null || raw is DBNull)
            {
                return fallback;
            }
            try
            {
                // Covers bool cells, numeric cells, where any non-zero value is true, and the
                // strings True or False in any case.
                return Convert.ToBoolean(raw);
            }
            catch
            {
                var text = Convert.ToString(raw);
                if (bool.TryParse(text, out var flag))
                {
                    return flag;
                }
                // Reached for text such as "1" or "0", which Convert.ToBoolean rejects: "1" gives
                // true and "0" gives false. Anything else, such as "yes", returns the fallback.
                if (int.TryParse(text, out var number))
                {
                    return number != 0;
                }
                return fallback;
            }
        }

        public static decimal GetDecimal(this IDictionary<string, object> d, string col)
        {
            return d.GetDecimalOrNull(col).GetValueOrDefault();
        }

        public static decimal? GetDecimalOrNull(this IDictionary<string, object> d, string col)
        {
            if (!TryGet(d, col, out var raw) || raw == null || raw is DBNull)
            {
                return null;
            }
            try
            {
                return Convert.ToDecimal(raw);
            }
            catch
            {
                // Invariant parsing means a dot is always the decimal separator here, whatever the
                // current culture that the Convert attempt above used.
                return decimal.TryParse(Convert.ToString(raw), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsed)
                    ? parsed
                    : (decimal?)null;
            }
        }

        public static double GetDouble(this IDictionary<string, object> d, string col)
        {
            return d.GetDoubleOrNull(col).GetValueOrDefault();
        }

        public static double? GetDoubleOrNull(this IDictionary<string, object> d, string col)
        {
            if (!TryGet(d, col, out var raw) || raw == null || raw is DBNull)
            {
                return null;
            }
            try
            {
                return Convert.ToDouble(raw);
            }
            catch
            {
                return double.TryParse(Convert.ToString(raw), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsed)
                    ? parsed
                    : (double?)null;
            }
        }

        public static DateTime? GetDateTime(this IDictionary<string, object> d, string col)
        {
            if (!TryGet(d, col, out var raw) || raw == null || raw is DBNull)
            {
                return null;
            }
            // A DateTime cell is returned unchanged, keeping its Kind; only other types go through
            // text parsing.
            if (raw is DateTime dt)
            {
                return dt;
            }

            var text = Convert.ToString(raw);
            // Blank text returns null without trying either culture.
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            // Invariant parsing reads slash dates month-first, so an ambiguous text whose first
            // two fields are both 12 or below is always taken as month then day. Only when that
            // fails, for instance because the first field is above 12, does the day-first culture
            // get a try.
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var invariant))
            {
                return invariant;
            }
            if (DateTime.TryParse(text, DayFirst, DateTimeStyles.None, out var dayFirst))
            {
                return dayFirst;
            }
            return null;
        }

        public static DateTime GetDateTimeOrMin(this IDictionary<string, object> d, string col)
        {
            var value = d.GetDateTime(col);
            // DateTime.MinValue stands for a missing or unparseable value, so non-nullable fields
            // can be filled without a null check.
            return value.HasValue ? value.Value : DateTime.MinValue;
        }
    }
}
