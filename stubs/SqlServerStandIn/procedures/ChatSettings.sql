-- SQL Server stand-in: the procedures of 009 ChatSettings: one settings row holding the chat flag.
CREATE TABLE IF NOT EXISTS ChatSettings (Id INTEGER PRIMARY KEY AUTOINCREMENT, Chatsettings);

-- procedure: GetChatSettings
SELECT Chatsettings FROM ChatSettings WHERE Id = 1;

-- procedure: UpdateChatsettings
INSERT OR REPLACE INTO ChatSettings (Id, Chatsettings) VALUES (1, @Chatsettings);
