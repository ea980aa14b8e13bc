CREATE TABLE IF NOT EXISTS subscribe_subscribe (
    SubscribeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SubscribeEmail VARCHAR(255),
    CreatedTime DATETIME,
    UserID INT,
    UserName VARCHAR(255),
    UserEmail VARCHAR(255)
) DEFAULT CHARSET = utf8mb4;
