-- Seed of the SQL Server stand-in: just what sign-in needs. The admin user "admin" with password
-- "Admin@123" (stored as PasswordHasher.Sha256 of it), a role holding every permission that the
-- controllers' RequirePermission names, and the active permission catalog.
CREATE TABLE UserDetails (UserId INTEGER PRIMARY KEY, UserName, Password, Name, Email, PhoneNumber, IsActive DEFAULT 1,
  IsEncrypt DEFAULT 1, UserType DEFAULT 1, IsB2bUser DEFAULT 1, IATABranchId DEFAULT 0, AgencyId DEFAULT '', CustomerType DEFAULT '',
  DepartmentId DEFAULT '', CompanyId DEFAULT 0, BranchUnitId DEFAULT 0, SalesGroupId DEFAULT 0, CountryCode, BaseCurrency, AgencyName);
CREATE TABLE GalvazoUserRole (UserId, Roles);
CREATE TABLE GalvazoRole (Id INTEGER PRIMARY KEY, RoleName, Permissions, IsActive DEFAULT 1);
CREATE TABLE GalvazoPermissionnew (Id INTEGER PRIMARY KEY, Name, Alias, Description, ParentId, IsActive DEFAULT 1);

INSERT INTO GalvazoPermissionnew (Name, Alias, Description, IsActive) VALUES
  ('Add RoleManagement', 'Add RoleManagement', 'Add RoleManagement', 1),
  ('DeAcivate Agency', 'DeAcivate Agency', 'DeAcivate Agency', 1),
  ('Delete PGSettings', 'Delete PGSettings', 'Delete PGSettings', 1),
  ('Delete QCC', 'Delete QCC', 'Delete QCC', 1),
  ('Delete ResourceKey', 'Delete ResourceKey', 'Delete ResourceKey', 1),
  ('Disable User', 'Disable User', 'Disable User', 1),
  ('Edit Agency', 'Edit Agency', 'Edit Agency', 1),
  ('Edit CurrencyConfig', 'Edit CurrencyConfig', 'Edit CurrencyConfig', 1),
  ('Edit ManualTicket', 'Edit ManualTicket', 'Edit ManualTicket', 1),
  ('Edit PGSettings', 'Edit PGSettings', 'Edit PGSettings', 1),
  ('Edit QCC', 'Edit QCC', 'Edit QCC', 1),
  ('Edit ResourceKey', 'Edit ResourceKey', 'Edit ResourceKey', 1),
  ('Edit RoleManagement', 'Edit RoleManagement', 'Edit RoleManagement', 1),
  ('Edit User', 'Edit User', 'Edit User', 1),
  ('EnableQccEnable', 'EnableQccEnable', 'EnableQccEnable', 1),
  ('Flight Amend Flow And Action', 'Flight Amend Flow And Action', 'Flight Amend Flow And Action', 1),
  ('Flight Amend Request', 'Flight Amend Request', 'Flight Amend Request', 1),
  ('Flight Booking Cancellation', 'Flight Booking Cancellation', 'Flight Booking Cancellation', 1),
  ('Flight Refund Received', 'Flight Refund Received', 'Flight Refund Received', 1),
  ('RefundTicket', 'RefundTicket', 'RefundTicket', 1),
  ('Retrieve Booked PNR', 'Retrieve Booked PNR', 'Retrieve Booked PNR', 1),
  ('Save Agency', 'Save Agency', 'Save Agency', 1),
  ('Save CurrencyConfig', 'Save CurrencyConfig', 'Save CurrencyConfig', 1),
  ('Save ManualTicket', 'Save ManualTicket', 'Save ManualTicket', 1),
  ('Save PGSettings', 'Save PGSettings', 'Save PGSettings', 1),
  ('Save QCC', 'Save QCC', 'Save QCC', 1),
  ('Save ResourceKey', 'Save ResourceKey', 'Save ResourceKey', 1),
  ('Save User', 'Save User', 'Save User', 1),
  ('Split PNR', 'Split PNR', 'Split PNR', 1),
  ('Ticket Void Action', 'Ticket Void Action', 'Ticket Void Action', 1),
  ('Traacs Edit Option', 'Traacs Edit Option', 'Traacs Edit Option', 1),
  ('View Agency', 'View Agency', 'View Agency', 1),
  ('View All user list', 'View All user list', 'View All user list', 1),
  ('View CurrencyConfig', 'View CurrencyConfig', 'View CurrencyConfig', 1),
  ('View ManualTicket', 'View ManualTicket', 'View ManualTicket', 1),
  ('View PGSettings', 'View PGSettings', 'View PGSettings', 1),
  ('View QCC', 'View QCC', 'View QCC', 1),
  ('View ResourceKey', 'View ResourceKey', 'View ResourceKey', 1),
  ('View RoleManagement', 'View RoleManagement', 'View RoleManagement', 1);

INSERT INTO GalvazoRole (Id, RoleName, Permissions) VALUES (1, 'Administrator', '1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36,37,38,39');
INSERT INTO UserDetails (UserId, UserName, Password, Name, Email, IATABranchId, BaseCurrency)
  VALUES (1, 'admin', '09a458b9c2a43317a67c4088703393dc4522abadb055fd651c184cad5186e24a', 'Administrator', 'admin@example.com', 1, 'KWD');
INSERT INTO GalvazoUserRole (UserId, Roles) VALUES (1, '1');
