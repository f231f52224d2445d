-- SQL Server stand-in: the table of 009 SMSManagement, whose procedures all take the generic answer
-- (key "smssetting"). It is created here so that its ids, as SQL Server identities, are never
-- reused: an update deletes the old row and inserts the setting anew.
CREATE TABLE IF NOT EXISTS SMSSettings (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, SMSCharge, ReminderSMSChrage, Currency, SchedulerHours, IsMultiCity, CreatedBy,
  CreatedTime);
