-- SQL Server stand-in: the procedures of 009 HomePageVideo. The check and delete procedures name
-- the table otherwise than the list and insert ones (HomePageVideo / HomeVideos), so all four are here.
CREATE TABLE IF NOT EXISTS HomeVideos (ID INTEGER PRIMARY KEY AUTOINCREMENT, VideoName);

-- procedure: GetHomeVideos
SELECT ID, VideoName FROM HomeVideos ORDER BY ID;

-- procedure: CheckHomePageVideo
SELECT ID, VideoName FROM HomeVideos WHERE VideoName = @VideoName;

-- procedure: InsertHomeVideos
INSERT INTO HomeVideos (VideoName) VALUES (@VideoName);

-- procedure: DeleteHomePageVideo
DELETE FROM HomeVideos WHERE ID = @ID;
