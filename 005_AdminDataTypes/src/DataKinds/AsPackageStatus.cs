/*
 * Package lifecycle states with implicit values from 0 (Unknown) to 12 (PaymentDone); inserting or
 * reordering members renumbers every later state.
 */
using System;

namespace Admin.DataTypes.DataKinds
{
    [Serializable]
    public enum AsPackageStatus
    {
        Unknown,
        Linked,
        Confirmed,
        PaxSaved,
        PreBook,
        Booked,
        Ticketed,
        TicketingFailed,
        UnLink,
        BookingFailed,
        UnAvailable,
        BookingPending,
        PaymentDone
    }
}
