-- Account tests (ids 900100-900199): administrators and company users, all with the password acct-pass1.
DELETE FROM ZALVITRO_ADMIN_AUDIT_LOGS WHERE ADMIN_ID IN ('900101', '900102', '900103', '900104')
GO
DELETE FROM ZALVITRO_ADMIN_LOGIN_MASTER WHERE ADMIN_ID BETWEEN 900100 AND 900199
GO
DELETE FROM ZALVITRO_USER_MASTER WHERE USER_ID IN (900111, 900112, 900113, 900121, 900122, 900123)
GO
DELETE FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_ID IN (900101, 900102, 900103)
GO
-- acct_admin logs in for the jobs, acct_lock is locked out, acct_drain takes wrong passwords beside
-- acct_lock's and stays open, acct_chpw changes its password.
INSERT INTO ZALVITRO_ADMIN_LOGIN_MASTER (ADMIN_ID, LOGIN_ID, PASSWORD, ROLE_ID, WRONG_PASSWORD_ATTEMPTS, ISLOCKED, EMAIL_ID) VALUES
(900101, 'acct_admin', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 0, 0, 'acct_admin@exchange.example'),
(900102, 'acct_lock', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 0, 0, 'acct_lock@exchange.example'),
(900103, 'acct_drain', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 0, 0, 'acct_drain@exchange.example'),
(900104, 'acct_chpw', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 0, 0, 'acct_chpw@exchange.example')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] ON
GO
INSERT INTO ZALVITRO_COMPANY_MASTER (SCRIP_ID, SCRIP_NAME, ZALVITRO_SCRIP_CODE, NSE_SYMBOL) VALUES
(900101, 'Accounts Locked Ltd', '900101', 'ACCTLOCK'),
(900102, 'Accounts Free Ltd', '900102', 'ACCTFREE'),
(900103, 'Accounts Lockout Ltd', '900103', 'ACCTOUT')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] OFF
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_USER_MASTER] ON
GO
-- 900111 (company 900102, nothing locked) logs in; 900112-900113 (company 900103) lockout and a second id's wrong passwords;
-- 900121-900122 locked users of company 900101, 900123 its unlocked user.
INSERT INTO ZALVITRO_USER_MASTER (USER_ID, SCRIP_ID, LOGIN_ID, PASSWORD_1, ROLE_ID, USERTYPE, IS_ACTIVE, NAME, EMAIL_ID,
	WRONG_PASSWORD_ATTEMPTS_1, WRONG_PASSWORD_ATTEMPTS_2, ISLOCKED_1, ISLOCKED_2) VALUES
(900111, 900102, 'acct_user', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 1, 1, 'Acct User', 'acct_user@company.example', 0, 0, 0, 0),
(900112, 900103, 'acct_ulock', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 1, 1, 'Acct Ulock', 'acct_ulock@company.example', 0, 0, 0, 0),
(900113, 900103, 'acct_udrain', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 1, 1, 'Acct Udrain', 'acct_udrain@company.example', 0, 0, 0, 0),
(900121, 900101, 'acct_locked1', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 1, 1, 'Lena Locked', 'lena@company.example', 3, 0, 1, 0),
(900122, 900101, 'acct_locked2', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 1, 1, 'Lars Locked', 'lars@company.example', 3, 0, 1, 0),
(900123, 900101, 'acct_open', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 1, 1, 'Olga Open', 'olga@company.example', 0, 0, 0, 0)
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_USER_MASTER] OFF
GO
