-- The web-admin database (MariaDB). Loaded again at every start: the tables keep their rows.
CREATE TABLE IF NOT EXISTS SSOConfiguration (
    Link INT NOT NULL PRIMARY KEY,
    UID VARCHAR(50) NOT NULL,
    SessionId VARCHAR(50) NOT NULL,
    Param1 VARCHAR(200) NOT NULL DEFAULT '',
    Param2 VARCHAR(200) NOT NULL DEFAULT '',
    Encode VARCHAR(10) NOT NULL DEFAULT '',
    Method VARCHAR(10) NOT NULL DEFAULT 'GET',
    SSOLink VARCHAR(1000) NOT NULL,
    URLParametersIn VARCHAR(50) NOT NULL DEFAULT 'QueryString',
    EncryptionKey VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS BackOfficeSession (
    UserId VARCHAR(50) NOT NULL,
    GroupId VARCHAR(50) NOT NULL,
    SessionId VARCHAR(100) NOT NULL,
    PRIMARY KEY (UserId, GroupId)
);

DELIMITER //

CREATE OR REPLACE PROCEDURE stp_GetSSOConfiguration(IN p_Link INT)
BEGIN
    SELECT Link, UID, SessionId, Param1, Param2, Encode, Method, SSOLink, URLParametersIn, EncryptionKey
    FROM SSOConfiguration WHERE Link = p_Link;
END //

CREATE OR REPLACE PROCEDURE stp_GetOCBackOfficeSessionId(IN p_UserId VARCHAR(50), IN p_GroupId VARCHAR(50), IN p_Key VARCHAR(100))
BEGIN
    SELECT SessionId FROM BackOfficeSession
    WHERE UserId = p_UserId AND GroupId = p_GroupId AND SessionId = p_Key;
END //

DELIMITER ;
