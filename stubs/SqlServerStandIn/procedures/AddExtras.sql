-- SQL Server stand-in: the procedures of 009 AddExtras whose generic answer would be wrong.
-- EditAddExtras reads one extra (its name's verb would make it an upsert); both reads name the property
-- (transaction) type. SaveAddExtras and DeleteAddExtras take the generic answer on this table (key "extra").
CREATE TABLE IF NOT EXISTS AddExtras (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, ExtrasId INTEGER, ExtrasName, EnExtrasName, ArExtrasName, PropertyType,
  Airline, Airport, HotelCity, HotelName, IsAirlineIncluded, IsAirportIncluded, IsHotelcityIncluded,
  IsHotelnameIncluded, AllAirline, AllAirport, AllHotelCity, AllHotelName, TravelDirection,
  ServiceCharge, PricePerAdult, PricePerChild, Description, DescriptionAr, IsPerPerson, IsActive DEFAULT 1);

-- procedure: GetAddExtras, EditAddExtras
SELECT a.*, t.TransactionType AS PropertyTypeText
FROM AddExtras a LEFT JOIN TransactionType t ON t.TransactionTypeId = a.PropertyType
WHERE @ProcedureName = 'GetAddExtras' OR a.ExtrasId = @ExtrasId
ORDER BY a.Id;
