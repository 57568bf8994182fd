CREATE TABLE IF NOT EXISTS ntf_Attachment (
    IdAttachment INT AUTO_INCREMENT PRIMARY KEY,
    IdMailMessage INT NOT NULL,
    FileName VARCHAR(255) NOT NULL,
    Content LONGBLOB
);

CREATE OR REPLACE PROCEDURE spntf_Attachment_SelectByMailMessage(IN pIdMailMessage INT)
    SELECT IdAttachment, IdMailMessage, FileName, Content
    FROM ntf_Attachment WHERE IdMailMessage = pIdMailMessage ORDER BY IdAttachment;

-- Column names of the named table, or of every table of this database when it is NULL.
CREATE OR REPLACE PROCEDURE sp_core_tablecolumns_select(IN pTableName VARCHAR(64))
    SELECT COLUMN_NAME AS name
    FROM information_schema.COLUMNS
    WHERE TABLE_SCHEMA = DATABASE() AND (pTableName IS NULL OR TABLE_NAME = pTableName)
    ORDER BY TABLE_NAME, ORDINAL_POSITION;
