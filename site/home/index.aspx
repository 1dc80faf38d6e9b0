<%@ Page Language="C#" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Menu</title></head>
<body>
<h2>Exchange Administration</h2>
<h3>Accounts</h3>
<ul>
<li><a href="../passwordchange/zalvitroChangePassword.aspx">Change password</a></li>
<li><a href="../LoginZalvitroUser/LoginZalvitroUser.aspx">Company user login</a></li>
<li><a href="../unlockAccounts/Unlock_Account.aspx">Unlock company users</a></li>
<li><a href="../zalvitroLogin/logout.aspx">Logout</a></li>
</ul>
<h3>Masters</h3>
<ul>
<li><a href="../addCompany/addCompany.aspx">Add company</a></li>
<li><a href="../zalvitroEditCompany/zalvitroEditCompany.aspx">Edit company</a></li>
<li><a href="../zalvitroAddCompany/editsector.aspx">Sector master</a></li>
<li><a href="../zalvitroEntityMaster/zalvitroEntityMaster.aspx">Entity master</a></li>
<li><a href="../zalvitroManageComplianceItems/zalvitroManageComplianceItems.aspx">Compliance items master</a></li>
<li><a href="../bseshareHoldingCategoryMaster/bseshareHoldingCategoryMaster.aspx">Shareholding category master</a></li>
<li><a href="../UpdateFinancialYear/UpdateFinYear.aspx">Financial years</a></li>
<li><a href="../zalvitroMisReport/zalvitroMisReport.aspx">MIS report</a></li>
</ul>
<h3>Filings</h3>
<ul>
<li><a href="../ApproveList/ApproveList.aspx">Filings awaiting approval</a></li>
<li><a href="../approveFilings/ApproveListTest.aspx">Filings awaiting approval (test list)</a></li>
<li><a href="../ViewApprovedFiles/ApprovedFiles.aspx">Approved files</a></li>
<li><a href="../ZalvitroViewFilings/ZalvitroViewFilings.aspx">Search filings</a></li>
<li><a href="../sendfiles/sendfailurefiles.aspx">Resend failed files</a></li>
</ul>
<h3>Tools</h3>
<ul>
<li><a href="../crypto/index.aspx">MD5 tool</a></li>
<li><a href="../underConstruction/underConstruction.aspx">Under construction</a></li>
<li><a href="../WebForm1.aspx">WebForm1</a></li>
</ul>
</body>
</html>
