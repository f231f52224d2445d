-- SQL Server stand-in: the tables of 009 AdminLoginImage, whose procedures all take the generic
-- answer (keys "loginpageimage" and "loginpagedeal"). They are created here so that their ids, as
-- SQL Server identities, are never reused.
CREATE TABLE IF NOT EXISTS LoginPageImages (Id INTEGER PRIMARY KEY AUTOINCREMENT, ImageName);
CREATE TABLE IF NOT EXISTS LoginPageDeal (Id INTEGER PRIMARY KEY AUTOINCREMENT, HomeHeading, HomeDetail, ImageUrl);
