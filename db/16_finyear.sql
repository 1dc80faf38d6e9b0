-- Financial years and the distribution database's failed files.
-- T-SQL as SQL Server takes it; loaded after db/01_core.sql (ZALVITRO_COMPANY_MASTER is there).
CREATE TABLE [dbo].[RESULT_QUATER_MASTER] (
	[RST_QUATER_SYMBOL] [varchar] (200) NULL,
	[RST_FROM_DT] [datetime] NULL,
	[RST_TO_DT] [datetime] NULL,
	[RST_SCRIP_ID] [decimal] (18, 0) NULL,
	[RST_CREATED_BY] [varchar] (50) NULL,
	[RST_CREATED_DT] [datetime] NULL
) ON [PRIMARY]
GO
-- The files handed to the distribution service live in a second database, corpfilingdistribution
-- (on SQL Server: CREATE DATABASE corpfilingdistribution first; the stand-in keeps it as a schema).
CREATE TABLE corpfilingdistribution..file_to_upload_detail (
	[filing_id] [decimal] (18, 0) NOT NULL,
	[filing_type] [int] NOT NULL,
	[scrip_id] [decimal] (18, 0) NOT NULL,
	[xml_file_name] [varchar] (255) NOT NULL,
	[start_upload_datetime] [datetime] NULL,
	[Exchange_id] [int] NOT NULL,
	[uploaded] [int] NOT NULL DEFAULT 0
)
GO
CREATE TABLE corpfilingdistribution..DISTRIBUTION_FILE_TYPE_MASTER (
	[distribution_file_type_id] [int] NOT NULL PRIMARY KEY,
	[distribution_file_type] [varchar] (100) NOT NULL
)
GO
INSERT INTO corpfilingdistribution..DISTRIBUTION_FILE_TYPE_MASTER (distribution_file_type_id, distribution_file_type) VALUES
(1, 'Financial Result'),
(2, 'Corporate Announcement'),
(3, 'Compliance Report'),
(4, 'Shareholding Pattern'),
(5, 'Insider Trading'),
(6, 'Company Factsheet'),
(7, 'SAST')
GO
