-- SQL Server stand-in: the table of 009 NewsRoom, whose procedures all take the generic answer
-- (key "newsroom", keyed by NewsID; the delete with @isOnlyDisable flips IsActive). It is created
-- here so that its ids, as SQL Server identities, are never reused.
CREATE TABLE IF NOT EXISTS NewsRoom (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, NewsID INTEGER, Language, IsActive, NewsDate, NewsHeading, NewsDesc, Image);
