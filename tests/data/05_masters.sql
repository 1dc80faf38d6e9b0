-- Test data for the master-data pages, ids 900200-900299. Rows the tests add
-- through the pages carry names starting 'T5 ' (categories: ids A_9002nn) and are removed here too;
-- the tables addCompany creates for 'T5 New Company Ltd' are dropped by the test itself.
DELETE FROM ZALVITRO_USER_MASTER WHERE USER_ID BETWEEN 900200 AND 900299
GO
DELETE FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_ID BETWEEN 900200 AND 900299
GO
DELETE FROM ZALVITRO_COMPANY_CATEGORY WHERE CompanyCatID BETWEEN 900200 AND 900299 OR CompanyCatName LIKE 'T5 %'
GO
DELETE FROM ZALVITRO_ENTITY_MASTER WHERE ENTITY_ID BETWEEN 900200 AND 900299 OR ENTITY_NAME LIKE 'T5 %'
GO
DELETE FROM ZALVITRO_QTRLY_COMPL_ITEMS_MASTER WHERE ITEM_ID BETWEEN 900200 AND 900299 OR ITEM_NAME LIKE 'T5 %'
GO
DELETE FROM SH_MAIN_CATEGORY_MASTER WHERE Category_ID LIKE 'A_9002%' OR Category_Name LIKE 'T5 %'
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] ON
GO
-- 900201 is looked up and 900205 saved by the company edit, 900202 holds the name, code and symbol the add checks refuse,
-- 900203-900204 own the users of the MIS report.
INSERT INTO ZALVITRO_COMPANY_MASTER (SCRIP_ID, SCRIP_NAME, CompanyCatID, ISIN_NO, REG_ADDR, REG_CITY, REG_STATE, REG_PIN, REG_PHNO, REG_FAX, INDUSTRY_ID, TEMPLATE_ID, company_url, ZALVITRO_SCRIP_CODE, NSE_SYMBOL) VALUES
(900201, 'T5 Edit Ltd', 3, 'INE900201A01', '1 Edit Road', 'Pune', 'Maharashtra', '411001', '020-1111', '020-1112', 4, 4, 'http://edit.example', '900201', 'T5EDIT'),
(900202, 'T5 Dup Ltd', 1, 'INE900202A01', '2 Dup Road', 'Mumbai', 'Maharashtra', '400001', '022-2222', '022-2223', 1, 1, 'http://dup.example', '900202', 'T5DUP'),
(900203, 'AAA T5 Mis One Ltd', 2, 'INE900203A01', '3 Mis Road', 'Chennai', 'Tamil Nadu', '600001', '044-3333', '044-3334', 2, 2, 'http://misone.example', '900203', 'T5MIS1'),
(900204, 'AAA T5 Mis Two Ltd', 2, 'INE900204A01', '4 Mis Road', 'Delhi', 'Delhi', '110001', '011-4444', '011-4445', 2, 2, 'http://mistwo.example', '900204', 'T5MIS2'),
(900205, 'T5 Save Ltd', 1, 'INE900205A01', '5 Save Road', 'Thane', 'Maharashtra', '400601', '022-5555', '022-5556', 1, 1, 'http://save.example', '900205', 'T5SAVE')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] OFF
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_USER_MASTER] ON
GO
-- Eleven active company users (USERTYPE 1) for two pages of the report; 900221 is inactive and
-- 900222 of another type: neither is listed.
INSERT INTO ZALVITRO_USER_MASTER (USER_ID, SCRIP_ID, LOGIN_ID, PASSWORD_1, ROLE_ID, USERTYPE, IS_ACTIVE, NAME, EMAIL_ID, CELL_NO, ADDRESS, OFF_NO, RES_NO) VALUES
(900210, 900203, 't5_mis_10', 'X', 1, 1, 1, 'Mis User 10', 't5_mis_10@company.example', '9800000010', 'Home 10', '044-10', '044-110'),
(900211, 900203, 't5_mis_11', 'X', 1, 1, 1, 'Mis User 11', 't5_mis_11@company.example', '9800000011', 'Home 11', '044-11', '044-111'),
(900212, 900203, 't5_mis_12', 'X', 1, 1, 1, 'Mis User 12', 't5_mis_12@company.example', '9800000012', 'Home 12', '044-12', '044-112'),
(900213, 900203, 't5_mis_13', 'X', 1, 1, 1, 'Mis User 13', 't5_mis_13@company.example', '9800000013', 'Home 13', '044-13', '044-113'),
(900214, 900203, 't5_mis_14', 'X', 1, 1, 1, 'Mis User 14', 't5_mis_14@company.example', '9800000014', 'Home 14', '044-14', '044-114'),
(900215, 900203, 't5_mis_15', 'X', 1, 1, 1, 'Mis User 15', 't5_mis_15@company.example', '9800000015', 'Home 15', '044-15', '044-115'),
(900216, 900204, 't5_mis_16', 'X', 1, 1, 1, 'Mis User 16', 't5_mis_16@company.example', '9800000016', 'Home 16', '011-16', '011-116'),
(900217, 900204, 't5_mis_17', 'X', 1, 1, 1, 'Mis User 17', 't5_mis_17@company.example', '9800000017', 'Home 17', '011-17', '011-117'),
(900218, 900204, 't5_mis_18', 'X', 1, 1, 1, 'Mis User 18', 't5_mis_18@company.example', '9800000018', 'Home 18', '011-18', '011-118'),
(900219, 900204, 't5_mis_19', 'X', 1, 1, 1, 'Mis User 19', 't5_mis_19@company.example', '9800000019', 'Home 19', '011-19', '011-119'),
(900220, 900204, 't5_mis_20', 'X', 1, 1, 1, 'Mis User 20', 't5_mis_20@company.example', '9800000020', 'Home 20', '011-20', '011-120'),
(900221, 900204, 't5_mis_off', 'X', 1, 1, 0, 'Mis User Off', 't5_mis_off@company.example', '9800000021', 'Home 21', '011-21', '011-121'),
(900222, 900204, 't5_mis_type2', 'X', 1, 2, 1, 'Mis User Type2', 't5_mis_type2@company.example', '9800000022', 'Home 22', '011-22', '011-122')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_USER_MASTER] OFF
GO
-- Five sectors so that the seeded six and these make two pages; 900201 is renamed.
INSERT INTO ZALVITRO_COMPANY_CATEGORY (CompanyCatID, CompanyCatName) VALUES
(900201, 'T5 Sector Edit'), (900202, 'T5 Sector B'), (900203, 'T5 Sector C'), (900204, 'T5 Sector D'), (900205, 'T5 Sector E')
GO
-- Entities: 900201 is edited, the rest make a second page; parents are db/'s entities (1-3).
INSERT INTO ZALVITRO_ENTITY_MASTER (ENTITY_ID, ENTITY_NAME, XBRL_TAG, SUPPRESS, IS_HEADING, COMMENTS, ENTITY_UNDER, IS_ACTIVE, INDUSTRY_ID, ENTITY_RANK, MANDATORY) VALUES
(900201, 'T5 Entity Edit', 'T5EditTag', 1, 0, 'edit me', 3, 1, 3, 7, 1),
(900203, 'T5 Entity 3', 'T5Tag3', 0, 0, '', 0, 1, 1, 3, 0), (900204, 'T5 Entity 4', 'T5Tag4', 0, 0, '', 0, 1, 1, 4, 0),
(900205, 'T5 Entity 5', 'T5Tag5', 0, 0, '', 0, 1, 1, 5, 0), (900206, 'T5 Entity 6', 'T5Tag6', 0, 0, '', 0, 1, 1, 6, 0),
(900207, 'T5 Entity 7', 'T5Tag7', 0, 0, '', 0, 1, 1, 7, 0), (900208, 'T5 Entity 8', 'T5Tag8', 0, 0, '', 0, 1, 1, 8, 0),
(900209, 'T5 Entity 9', 'T5Tag9', 0, 0, '', 0, 1, 1, 9, 0), (900210, 'T5 Entity 10', 'T5Tag10', 0, 0, '', 0, 1, 1, 10, 0),
(900211, 'T5 Entity 11', 'T5Tag11', 0, 0, '', 0, 1, 1, 11, 0)
GO
INSERT INTO ZALVITRO_QTRLY_COMPL_ITEMS_MASTER (ITEM_ID, ITEM_NAME, DESCRIPTION, IS_HEADING, MANDATORY, CLAUSE, IS_ACTIVE, ITEM_RANK) VALUES
(900201, 'T5 Item Edit', 'Item to edit', 0, 1, '49(I)', 1, 5),
(900202, 'T5 Item Delete', 'Item to delete', 1, 0, '49(II)', 0, 6)
GO
-- Categories under a headline id no statement uses (900200), so the shareholding review ignores them.
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments, isVariable) VALUES
('A_900201', 'T5 Category Edit', 'A_0', 'T5E', 1, 1, 0, 900200, 'to edit', 0),
('A_900202', 'T5 Category Delete', 'A_0', 'T5D', 2, 0, 1, 900200, 'to delete', 0)
GO
-- Two companies without an NSE symbol (ids 902200-902299): 902201 is saved through the edit page,
-- 902202 must stay as it is.
DELETE FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_ID BETWEEN 902200 AND 902299
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] ON
GO
INSERT INTO ZALVITRO_COMPANY_MASTER (SCRIP_ID, SCRIP_NAME, CompanyCatID, ISIN_NO, REG_ADDR, REG_CITY, REG_STATE, REG_PIN, REG_PHNO, REG_FAX, INDUSTRY_ID, TEMPLATE_ID, company_url, ZALVITRO_SCRIP_CODE, NSE_SYMBOL) VALUES
(902201, 'T22 Code Only Ltd', 1, 'INE902201A01', '1 Code Road', 'Surat', 'Gujarat', '395001', '0261-1111', '0261-1112', 1, 1, 'http://codeonly.example', '902201', ''),
(902202, 'T22 Other Code Ltd', 1, 'INE902202A01', '2 Code Road', 'Rajkot', 'Gujarat', '360001', '0281-2222', '0281-2223', 1, 1, 'http://othercode.example', '902202', '')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] OFF
GO
