-- Financial years and failed distribution files (ids 900800-900899).
-- 900801 has saved years, 900802 none (the tests save its years), 900803 owns the failed files.
DELETE FROM RESULT_QUATER_MASTER WHERE RST_SCRIP_ID BETWEEN 900800 AND 900899
GO
DELETE FROM corpfilingdistribution..file_to_upload_detail WHERE filing_id BETWEEN 900800 AND 900899
GO
DELETE FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_ID BETWEEN 900800 AND 900899
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] ON
GO
INSERT INTO ZALVITRO_COMPANY_MASTER (SCRIP_ID, SCRIP_NAME, ZALVITRO_SCRIP_CODE, NSE_SYMBOL) VALUES
(900801, 'Finyear Saved Ltd', '900801', 'FYSAVED'),
(900802, 'Finyear New Ltd', '900802', 'FYNEW'),
(900803, 'Resend Files Ltd', '900803', 'RESEND')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] OFF
GO
-- An older save and the latest one (both rows of a save share RST_CREATED_DT).
INSERT INTO RESULT_QUATER_MASTER (RST_QUATER_SYMBOL, RST_FROM_DT, RST_TO_DT, RST_SCRIP_ID, RST_CREATED_BY, RST_CREATED_DT) VALUES
('FYSAVED', '2021-04-01', '2022-03-31', 900801, '1', '2022-04-05 09:00:00'),
('FYSAVED', '2022-04-01', '2023-03-31', 900801, '1', '2022-04-05 09:00:00'),
('FYSAVED', '2022-04-01', '2023-03-31', 900801, '1', '2023-04-03 11:30:15'),
('FYSAVED', '2023-04-01', '2024-03-31', 900801, '1', '2023-04-03 11:30:15')
GO
-- Failed uploads (2, 3) for each exchange, one whose file is not in the problem folder, and one
-- uploaded (0) that is not listed.
INSERT INTO corpfilingdistribution..file_to_upload_detail (filing_id, filing_type, scrip_id, xml_file_name, start_upload_datetime, Exchange_id, uploaded) VALUES
(900811, 1, 900803, 'Rst_900811_resend.xml', '2024-05-06 14:05:09', 1, 2),
(900812, 2, 900803, 'Ann_900812_resend.xml', '2024-05-07 09:15:00', 2, 3),
(900813, 3, 900803, 'Cmr_900813_missing.xml', '2024-05-08 10:00:00', 1, 2),
(900814, 1, 900803, 'Rst_900814_done.xml', '2024-05-09 10:00:00', 1, 0)
GO
