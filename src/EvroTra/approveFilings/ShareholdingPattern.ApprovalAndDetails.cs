/*
 * Approves or rejects a shareholding-pattern filing chosen by the Filling_ID query value, and
 * loads one filing's full tree of headlines, categories and record values from the database. Both
 * click handlers set the approval flags and comment in one transaction, look up the filer's scrip
 * id, commit, and then either build, move and register the XML file or send the mails.
 * getverifiedDetails fills a Shareholding_Details object from master tables combined with
 * per-scrip tables whose names embed the scrip id. The methods share the page's Conn connection
 * and the fields ConnectionString, scripID, qtrCode and the command and reader fields, so each
 * opens and closes Conn itself, and ConnectionString holds query text as often as a connection
 * string.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.Web.Mail;
using System.Net.Mail;
using System.Configuration;


namespace EvroTra.approveFilings
{
	public partial class ShareholdingPattern : System.Web.UI.Page
	{
		/// <summary>
		/// Flags the filing approved, commits, then builds its XML file, moves it into the approved
		/// folder and stores its name. The flags are committed before any file work, so a failure
		/// in CreateXML, moveXML or the final update leaves the filing approved, while the catch
		/// replaces the success label with the exception text.
		/// </summary>
		private void cmdApprove_Click(object sender, System.EventArgs e)
		{
			strType = "approved";
			// Convert.ToInt32 returns 0 for a missing query value and throws for non-numeric text;
			// that throw happens before the try, so it leaves this handler.
			intfillingID = Convert.ToInt32(Request.QueryString["Filling_ID"]);
			// Only the comment text is a parameter; the filing id is an int, so it is placed into
			// the SQL as plain digits.
			string strUpdFlg = "update ZALVITRO_SHAREHOLDING_MASTER set Approved_By_ZALVITRO=1,REJECTED_BY_ZALVITRO=0,ZALVITRO_COMMENTS =@Comments where FILLING_ID="+intfillingID+"";

			try
			{
				// Stays 0 when no user row matches the filing, and that 0 is then passed to
				// CreateXML.
				long scripID= 0;
				Conn.Open();
				// While a local transaction is pending on Conn, every command on it must carry
				// trans, which is why both commands below assign Transaction.
				trans = Conn.BeginTransaction();
				scmdShareholding = new SqlCommand(strUpdFlg,Conn);
				scmdShareholding.Parameters.AddWithValue("@Comments", txtComment.Text);
				scmdShareholding.Transaction=trans;
				scmdShareholding.ExecuteNonQuery();

				//get the scrip Id for generating the XML file.
				ConnectionString="";
				// The ConnectionString field is reused here to hold query text; getQtrCode decodes
				// its own connection string on each call, so it does not depend on this value.
				ConnectionString="select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_SHAREHOLDING_MASTER where FILLING_ID ="+intfillingID+")";
				scmdShareholding=new SqlCommand(ConnectionString,Conn);
				scmdShareholding.Transaction=trans;
				drShareholding=scmdShareholding.ExecuteReader();
				if(drShareholding.Read())
					scripID= (long)drShareholding.GetSqlDecimal(0);
				// The reader has to be closed before Commit, because the connection cannot do
				// further work while a reader is open on it.
				drShareholding.Close();

				// Both buttons are disabled in the same request that records the decision, so the
				// returned page offers no second decision.
				cmdApprove.Enabled=false;
				cmdReject.Enabled=false;
				trans.Commit();
				Conn.Close();
               
				// Set before the file steps; if any of them throws, the catch overwrites this text
				// with the exception.
				lblmsg.Text="ShareHolding Pattern Has Been Approved.File Created Successfully";

				//Generating the XML file after approving.
				CreateXML(intfillingID,scripID);

				//Move the XML file in Sharedholding folder.
				//Initialising the variables to move the file from sharedholding to approved folder.
				string fromDir ="c:\\XMLFiles\\"+strFileName;		
				// Both paths use strFileName as it stands after CreateXML returns; the move is
				// from c:\XMLFiles into its ApprovedFiles subfolder.
				string toDir="c:\\XMLFiles\\ApprovedFiles\\"+strFileName;

				//Calling a method to move the file to Approved folder.
				moveXML(fromDir,toDir);

				//Updating the filename in the database.
				Conn.Open();
				// Conn was closed after the commit, so it is reopened here and this update runs
				// outside the transaction. A null strFileName is stored as an empty string.
				string strFileNameUpdate = "update ZALVITRO_SHAREHOLDING_MASTER set XML_FILE_NAME = @FileName  where Filling_ID="+intfillingID;
				SqlCommand scmdUpdate = new SqlCommand(strFileNameUpdate,Conn);
				scmdUpdate.Parameters.AddWithValue("@FileName", strFileName ?? "");
				scmdUpdate.ExecuteNonQuery();
				scmdUpdate.Dispose();
				Conn.Close();
			}
			catch(Exception ex)
			{
				// A failure before Commit leaves trans pending; closing Conn in finally rolls that
				// pending work back.
				lblmsg.Text=ex.Message+ex.StackTrace;
			}

			finally
			{
				// Closing an already closed SqlConnection does nothing, so this is harmless after
				// the explicit closes above.
				Conn.Close();
			}
		
		}
		
		/// <summary>
		/// Builds, for one filing, the headlines, each headline's categories and each category's
		/// records with their stored values. Headlines of type "M" list every master category and
		/// every headline record; other types list only the categories and records the filing
		/// stored. A zero id gives errorCode 100 and no data; any exception gives errorCode 101 and
		/// returns whatever had been filled so far.
		/// </summary>
		public Shareholding_Details getverifiedDetails(int intfillingID)
		{
			SqlDataReader drPField;
			SqlCommand scmdSelect;
			SqlDataReader drSelect;
			string strSQL="";
			Shareholding_Details SFNG=new Shareholding_Details();
			int intRecCount=0;
			try
			{
                Conn.Open();
            
				if(intfillingID!=0)
				{
                    strSQL = "";
                    // Style 101 of SQL Server CONVERT formats the date as mm/dd/yyyy; when several
                    // rows match, the loop leaves the last row's value.
                    strSQL = "select convert(varchar,Quarter_Ended,101) from zalvitro_shareholding_master where filling_id =" + intfillingID;
                    scmdSelect = new SqlCommand(strSQL, Conn);
                    drSelect = scmdSelect.ExecuteReader();
                    while (drSelect.Read())
                        SFNG.quaterlyEnded = drSelect.GetString(0);
                    drSelect.Close();

                    // scripID here is the field, not a local, so if no row matches it keeps its
                    // previous value. It names the per-scrip tables sh_<scripID>_category and
                    // zalvitro_<scripID>_sh used below.
                    ConnectionString = "SELECT SCRIP_ID FROM ZALVITRO_USER_MASTER WHERE USER_ID IN (SELECT USER_ID FROM ZALVITRO_SHAREHOLDING_MASTER WHERE FILLING_ID =" + intfillingID + ")";
                    scmdShareholding = new SqlCommand(ConnectionString, Conn);
                    drShareholding = scmdShareholding.ExecuteReader();
                    if (drShareholding.Read())
                        scripID = (long)drShareholding.GetSqlDecimal(0);
                    drShareholding.Close();

					strSQL="";
                    // When several rows match, the last scrip_name read is kept.
                    strSQL = "select scrip_name from zalvitro_company_master where scrip_id=" + scripID;
                    scmdSelect = new SqlCommand(strSQL, Conn);
                    drSelect = scmdSelect.ExecuteReader();
                    while (drSelect.Read())
                        SFNG.scripName = drSelect.GetString(0);
                    drSelect.Close();
                    
					strSQL="";
                    strSQL = "select count(*) from sh_headline_master ";
                    scmdSelect = new SqlCommand(strSQL, Conn);
                    // count sizes the headline array and bounds the per-headline loop below.
                    int count = (int)scmdSelect.ExecuteScalar();

                    if (count > 0)
                        SFNG.headlineDetails = new Headline_Details[count];
                    else
                    {
                        // With no headlines the array still gets one empty Headline_Details so
                        // element 0 can be indexed, and the per-headline loop does not run.
                        SFNG.headlineDetails = new Headline_Details[1];
                        SFNG.headlineDetails[0] = new Headline_Details();
                    }



                    int i2 = 0;
                    strSQL = "";
                    strSQL = "select headline_id ,name ,headline_type ,isactive,date_added ,headline_rank,headline_code from sh_headline_master ";
                    scmdShareholding = new SqlCommand(strSQL, Conn);
                    drShareholding = scmdShareholding.ExecuteReader();
                    // Rows fill the array in read order, and a NULL column leaves that member at
                    // its default. The array was sized by the earlier count, so both queries must
                    // see the same number of rows.
                    while (drShareholding.Read())
                    {
                        SFNG.headlineDetails[i2] = new Headline_Details();

                        if (!drShareholding.IsDBNull(0))
                            SFNG.headlineDetails[i2].headlineID = (long)drShareholding.GetSqlDecimal(0);

                        if (!drShareholding.IsDBNull(1))
                            SFNG.headlineDetails[i2].headlineName = drShareholding.GetString(1);

                        if (!drShareholding.IsDBNull(2))
                            SFNG.headlineDetails[i2].headlineType = drShareholding.GetString(2);

                        if (!drShareholding.IsDBNull(3))
                            SFNG.headlineDetails[i2].isActive = drShareholding.GetSqlBoolean(3).Value;

                        if (!drShareholding.IsDBNull(4))
                            SFNG.headlineDetails[i2].dateAdded = drShareholding.GetDateTime(4).ToString();

                        if (!drShareholding.IsDBNull(5))
                            SFNG.headlineDetails[i2].headlineRank = (long)drShareholding.GetSqlDecimal(5);

                        if (!drShareholding.IsDBNull(6))
                            SFNG.headlineDetails[i2].headlineCode = drShareholding.GetString(6);


                        i2++;
                    }
                    drShareholding.Close();
                    int i = 0;
                    while (i < count)
                    {

                        strSQL = "";
                        string strHeadlineType = "";

                        // The type is read again per headline by id rather than taken from
                        // headlineType loaded above; "M" selects the master-driven branch, any
                        // other value the filing-driven branch.
                        strSQL = "select headline_type from sh_headline_master where headline_id=" + SFNG.headlineDetails[i].headlineID;
                        scmdSelect = new SqlCommand(strSQL, Conn);
                        drSelect = scmdSelect.ExecuteReader();
                        while (drSelect.Read())
                            strHeadlineType = drSelect.GetString(0);
                        drSelect.Close();

                        if (strHeadlineType == "M")
                        {
                            strSQL = "";
                            int noOfMainCatCount;
                            // In this branch categories come from sh_main_category_master, so
                            // every master category of the headline is listed whether or not the
                            // filing has data for it.
                            strSQL = "select count(*) from sh_main_category_master where headline_id =" + SFNG.headlineDetails[i].headlineID;
                            scmdSelect = new SqlCommand(strSQL, Conn);
                            noOfMainCatCount = (int)scmdSelect.ExecuteScalar();
                            if (noOfMainCatCount > 0)
                                SFNG.headlineDetails[i].categoryDetails = new Category_Details[noOfMainCatCount];
                            else
                            {
                                // With no master categories this single empty slot is all that is
                                // returned, because the row loop below finds nothing to read.
                                SFNG.headlineDetails[i].categoryDetails = new Category_Details[1];
                                SFNG.headlineDetails[i].categoryDetails[0] = new Category_Details();
                            }

                            int j = 0;

                            strSQL = "";
                            SqlDataReader drMainCategory;
                            Category_Details[] catdetM;
                            int mainCategoryCount = 0;
                            // Counts this filing's main categories for the headline so catdetM can
                            // be sized exactly; the list query below uses the same filter.
                            strSQL = "select count(*) from sh_" + scripID + "_category where headline_id=" + SFNG.headlineDetails[i].headlineID + " and ismain=1 and filing_id=" + intfillingID;
                            scmdSelect = new SqlCommand(strSQL, Conn);
                            mainCategoryCount = (int)scmdSelect.ExecuteScalar();

                            strSQL = "";
                            strSQL = "select category_id,name,maincategoryid from sh_" + scripID + "_category where headline_id=" + SFNG.headlineDetails[i].headlineID + " and ismain=1 and filing_id=" + intfillingID;
                            scmdSelect = new SqlCommand(strSQL, Conn);
                            drMainCategory = scmdSelect.ExecuteReader();
                            catdetM = new Category_Details[mainCategoryCount];
                            int cmcount = 0;
                            while (drMainCategory.Read())
                            {
                                catdetM[cmcount] = new Category_Details();
                                // categoryID takes the maincategoryid column, not category_id,
                                // because it is compared with master category ids below.
                                catdetM[cmcount].categoryID = drMainCategory.GetString(2);
                                catdetM[cmcount].CategoryName = drMainCategory.GetString(1);
                                cmcount++;
                            }
                            drMainCategory.Close();
                            strSQL = "";
                            // Master categories are read in rank order, so categoryDetails follows
                            // rank; j is the output slot and rises by one per master row.
                            strSQL = "select category_id,code,rank,category_under,category_name,ismandatory,isheading,comments from sh_main_category_master where headline_id =" + SFNG.headlineDetails[i].headlineID + " order by rank";
                            SqlDataAdapter sqlda = new SqlDataAdapter(strSQL, Conn);
                            DataSet xcds = new DataSet();
                            sqlda.Fill(xcds, "Category");
                            int l;
                            int k = 0;
                            int cmcont = 0;
                            for (l = 0; l < xcds.Tables["Category"].Rows.Count; l++)
                            {
                                SFNG.headlineDetails[i].categoryDetails[j] = new Category_Details();
                                SFNG.headlineDetails[i].categoryDetails[j].categoryID = xcds.Tables["Category"].Rows[l][0].ToString();
                                SFNG.headlineDetails[i].categoryDetails[j].categoryCode = xcds.Tables["Category"].Rows[l][1].ToString();
                                SFNG.headlineDetails[i].categoryDetails[j].categoryUnder = xcds.Tables["Category"].Rows[l][3].ToString();
                                SFNG.headlineDetails[i].categoryDetails[j].CategoryName = xcds.Tables["Category"].Rows[l][4].ToString();
                                // isHeading, code, under and name are set before the match search,
                                // so they hold even when there are no main categories or a match
                                // ends the search at k equal to 0.
                                SFNG.headlineDetails[i].categoryDetails[j].isHeading = Convert.ToBoolean(xcds.Tables["Category"].Rows[l][6]);

                                //If Main Category

                                for (k = 0; k < mainCategoryCount; k++)
                                {
                                    // categoryRank, isMandatory and Commnets are set only in the
                                    // else branch, so when the filing has no main categories
                                    // (mainCategoryCount 0) or the first one matches they keep their
                                    // defaults. A match ends the search, so no later main category
                                    // overwrites the filing name.
                                    if (SFNG.headlineDetails[i].categoryDetails[j].categoryID == catdetM[k].categoryID)
                                    {
                                        SFNG.headlineDetails[i].categoryDetails[j].CategoryName = catdetM[k].CategoryName;
                                        break;
                                    }
                                    else
                                    {
                                        SFNG.headlineDetails[i].categoryDetails[j].categoryCode = xcds.Tables["Category"].Rows[l][1].ToString();
                                        SFNG.headlineDetails[i].categoryDetails[j].categoryRank = Convert.ToInt32(xcds.Tables["Category"].Rows[l][2]);
                                        SFNG.headlineDetails[i].categoryDetails[j].categoryUnder = xcds.Tables["Category"].Rows[l][3].ToString();
                                        // This test repeats the one that led into the else, so it
                                        // always holds here, and the master name is restored on
                                        // every non-matching pass before the "-" check.
                                        if (SFNG.headlineDetails[i].categoryDetails[j].categoryID != catdetM[k].categoryID)
                                            SFNG.headlineDetails[i].categoryDetails[j].CategoryName = xcds.Tables["Category"].Rows[l][4].ToString();

                                        // A master name of "-" is replaced by the filing
                                        // main-category name at position cmcont in catdetM, and
                                        // cmcont advances once per row, after the last main
                                        // category, so such rows take filing names in read order.
                                        if (xcds.Tables["Category"].Rows[l][4].ToString() == "-")
                                        {
                                            // Example: with two filing main categories named A and
                                            // B that match no master id, the first "-" row ends
                                            // with A and the second with B, because cmcont goes
                                            // from 0 to 1 to 2 on the last pass of k for each row.
                                            SFNG.headlineDetails[i].categoryDetails[j].CategoryName = catdetM[cmcont].CategoryName;
                                            if (k == mainCategoryCount - 1)
                                                cmcont++;
                                        }
                                        SFNG.headlineDetails[i].categoryDetails[j].isMandatory = Convert.ToBoolean(xcds.Tables["Category"].Rows[l][5]);
                                        SFNG.headlineDetails[i].categoryDetails[j].isHeading = Convert.ToBoolean(xcds.Tables["Category"].Rows[l][6]);
                                        SFNG.headlineDetails[i].categoryDetails[j].Commnets = xcds.Tables["Category"].Rows[l][7].ToString();
                                    }
                                }
                                //START: RECORDs FOR Main CAtegory

                                strSQL = "";
                                // The record list depends only on the headline, so every master
                                // category of the headline receives the same records.
                                strSQL = "select count(*) from sh_headline_record_master where headline_id =" + SFNG.headlineDetails[i].headlineID + "";
                                SqlCommand scmd = new SqlCommand(strSQL, Conn);

                                SqlDataAdapter da = new SqlDataAdapter(strSQL, Conn);
                                DataSet ds = new DataSet();
                                da.Fill(ds, "dcount");

                                // The count arrives as the first cell of the dcount table and is
                                // converted from its boxed value.
                                intRecCount = Convert.ToInt32(ds.Tables["dcount"].Rows[0][0]);
                                if (intRecCount > 0)
                                    SFNG.headlineDetails[i].categoryDetails[j].recordDetails = new Record_Details_SP[intRecCount];
                                else
                                {
                                    // With no headline records the category keeps one empty
                                    // Record_Details_SP and the record loop below is skipped.
                                    SFNG.headlineDetails[i].categoryDetails[j].recordDetails = new Record_Details_SP[1];
                                    SFNG.headlineDetails[i].categoryDetails[j].recordDetails[0] = new Record_Details_SP();
                                }
                                strSQL = "";
                                // Recordid is sized by the earlier count and filled in record_rank
                                // order; the record index below walks it in that order.
                                strSQL = "select record_id from sh_headline_record_master where headline_id=" + SFNG.headlineDetails[i].headlineID + " order by record_rank";

                                int k2 = 0;
                                long[] Recordid = new long[intRecCount];
                                SqlDataAdapter sqldarec = new SqlDataAdapter(strSQL, Conn);
                                DataSet xcdsrec = new DataSet();
                                sqldarec.Fill(xcdsrec, "RecordTable");
                                for (int r = 0; r < xcdsrec.Tables["RecordTable"].Rows.Count; r++)
                                {
                                    Recordid[k2] = Convert.ToInt32(xcdsrec.Tables["RecordTable"].Rows[r][0]);
                                    k2++;
                                }
                                for (int record = 0; record < intRecCount; record++)
                                {
                                    //Start: SP Record now
                                    strSQL = "";
                                    /// <summary>
                                    /// If several master rows match the id the last one's fields
                                    /// are kept; if none match, the new Record_Details_SP keeps its
                                    /// defaults.
                                    /// </summary>
                                    strSQL = "select record_id,record_name,record_count ,record_under,date_added,comments,isserialno,iscategoryrecord,record_rank,isstring  from sh_record_master where record_id=" + Recordid[record];

                                    SqlDataAdapter sqldarecMain = new SqlDataAdapter(strSQL, Conn);
                                    DataSet xcdsrecMain = new DataSet();
                                    sqldarecMain.Fill(xcdsrecMain, "dtable");
                                    SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record] = new Record_Details_SP();

                                    int record2 = 0;
                                    for (record2 = 0; record2 < xcdsrecMain.Tables["dtable"].Rows.Count; record2++)
                                    {
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordID = Convert.ToInt32(xcdsrecMain.Tables["dtable"].Rows[record2]["record_id"]);
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordName = xcdsrecMain.Tables["dtable"].Rows[record2]["record_name"].ToString();
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordCount = Convert.ToInt32(xcdsrecMain.Tables["dtable"].Rows[record2]["record_count"]);
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordUnder = Convert.ToInt32(xcdsrecMain.Tables["dtable"].Rows[record2]["record_under"]);
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].dateAdded = xcdsrecMain.Tables["dtable"].Rows[record2]["date_added"].ToString();
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].Comments = xcdsrecMain.Tables["dtable"].Rows[record2]["comments"].ToString();
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].isSerialNo = Convert.ToBoolean(xcdsrecMain.Tables["dtable"].Rows[record2]["isserialno"]);
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].isCategoryRecord = Convert.ToBoolean(xcdsrecMain.Tables["dtable"].Rows[record2]["iscategoryrecord"]);
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordRank = Convert.ToInt32(xcdsrecMain.Tables["dtable"].Rows[record2]["record_rank"]);
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].isString = Convert.ToBoolean(xcdsrecMain.Tables["dtable"].Rows[record2]["isstring"]);
                                    }//END: For LOOP for sp records	

                                    strSQL = "";
                                    /// <summary>
                                    /// The record id is read from categoryDetails[0] at the same
                                    /// index instead of slot j; since every category of an M
                                    /// headline gets the same record list, that id equals this
                                    /// slot's own. The category id is compared as quoted text, and
                                    /// when several rows match, the last non-NULL value is kept.
                                    /// </summary>
                                    strSQL = "select record_value from zalvitro_" + scripID + "_sh" + " where filing_id=" + intfillingID + " and headline_id =" + SFNG.headlineDetails[i].headlineID + " and record_id =" + SFNG.headlineDetails[i].categoryDetails[0].recordDetails[record].recordID + " and category_id ='" + SFNG.headlineDetails[i].categoryDetails[j].categoryID + "' ";
                                    SqlCommand scmd1 = new SqlCommand(strSQL, Conn);
                                    drPField = scmd1.ExecuteReader();
                                    while (drPField.Read())
                                        if (!drPField.IsDBNull(0))
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordValue = drPField.GetString(0);
                                    drPField.Close();
                                    /// <summary>
                                    /// isNull is set only when the value is an empty string; the
                                    /// other branch never sets it.
                                    /// </summary>
                                    if (SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordValue == "")
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].isNull = true;

                                    // ():-END: RECORDs FOR Main CAtegory

                                }
                                j++;
                            }
                        }
                        else
                        {
                            // h is a copy of i and is used only in the category list query below.
                            int h = i;


                            strSQL = "";
                            // For other headline types only the categories this filing stored in
                            // the per-scrip table are listed.
                            strSQL = "select count(*) from sh_" + scripID + "_category  where headline_id =" + SFNG.headlineDetails[i].headlineID + " and filing_id = " + intfillingID + " ";
                            SqlCommand scmdCatCount = new SqlCommand(strSQL, Conn);
                            int intCatCount = (int)scmdCatCount.ExecuteScalar();
                            //this gives number of categry
                            if (intCatCount > 0)
                                SFNG.headlineDetails[i].categoryDetails = new Category_Details[intCatCount];
                            else
                            {
                                SFNG.headlineDetails[i].categoryDetails = new Category_Details[1];
                                SFNG.headlineDetails[i].categoryDetails[0] = new Category_Details();
                            }

                            int j = 0;
                            // The for loop inside advances j once per category row, so after one
                            // pass j equals the rows read and the while ends. Example: three
                            // stored categories fill slots 0, 1 and 2, leave j at 3 and stop the
                            // while. With none, the while is skipped and the single empty slot
                            // remains.
                            while (j < intCatCount)
                            {

                                strSQL = "";
                                strSQL = "select category_id,name,rank from sh_" + scripID + "_category where headline_id =" + SFNG.headlineDetails[h].headlineID + " and filing_id = " + intfillingID + " order by rank";
                                SqlDataAdapter sqldacat = new SqlDataAdapter(strSQL, Conn);
                                DataSet dsCategory = new DataSet();
                                sqldacat.Fill(dsCategory, "Category");
                                for (int cat = 0; cat < dsCategory.Tables["Category"].Rows.Count; cat++)
                                {
                                    SFNG.headlineDetails[i].categoryDetails[j] = new Category_Details();
                                    SFNG.headlineDetails[i].categoryDetails[j].categoryID = dsCategory.Tables["Category"].Rows[cat][0].ToString();
                                    SFNG.headlineDetails[i].categoryDetails[j].CategoryName = dsCategory.Tables["Category"].Rows[cat][1].ToString();
                                    SFNG.headlineDetails[i].categoryDetails[j].categoryRank = Convert.ToInt32(dsCategory.Tables["Category"].Rows[cat][2]);

                                    strSQL = "";
                                    // Counts the records this filing stored for the category; that
                                    // count sizes recordDetails and bounds the record loop below.
                                    strSQL = "select count(record_id) from zalvitro_" + scripID + "_sh where headline_id=" + SFNG.headlineDetails[i].headlineID + " and category_id=" + SFNG.headlineDetails[i].categoryDetails[j].categoryID + " and filing_id=" + intfillingID;
                                    SqlCommand scmdRecCount = new SqlCommand(strSQL, Conn);
                                    int intRecordRecCount = (int)scmdRecCount.ExecuteScalar();

                                    if (intRecordRecCount > 0)
                                    {
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails =
                                            new Record_Details_SP[intRecordRecCount];
                                    }
                                    else
                                    {
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails =
                                            new Record_Details_SP[1];
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[0] =
                                            new Record_Details_SP();
                                    }

                                    strSQL = "";
                                    // Record ids come from the filing's own value table in
                                    // Record_Rank order, so each category lists only records the
                                    // filing holds, unlike the M branch.
                                    strSQL = "select record_id from zalvitro_" + scripID + "_sh  where headline_id=" + SFNG.headlineDetails[i].headlineID + " and category_id='" + SFNG.headlineDetails[i].categoryDetails[j].categoryID + "' and  filing_id=" + intfillingID + " order by Record_Rank";

                                    long[] Recordid = new long[intRecordRecCount];
                                    SqlDataAdapter sqldarec =
                                        new SqlDataAdapter(strSQL, Conn);
                                    DataSet xcdsrec = new DataSet();
                                    sqldarec.Fill(xcdsrec, "RecordTable");
                                    int p; int k1 = 0;
                                    for (p = 0; p < xcdsrec.Tables["RecordTable"].Rows.Count; p++)
                                    {
                                        Recordid[k1] = Convert.ToInt32(xcdsrec.Tables["RecordTable"].Rows[p][0]);
                                        k1++;
                                    }

                                    // With no stored records this loop is skipped and the single
                                    // empty Record_Details_SP stays in slot 0.
                                    for (int record = 0; record < intRecordRecCount; record++)
                                    {
                                        //Start: SP Record now
                                        strSQL = "";
                                        strSQL = "select record_id,record_name,record_count,record_under,date_added,comments,isserialno,iscategoryrecord,record_rank,isstring  from sh_record_master where record_id=" + Recordid[record];
                                        SqlDataAdapter sqldarecMain = new SqlDataAdapter(strSQL, Conn);
                                        DataSet xcdsrecMain = new DataSet();
                                        sqldarecMain.Fill(xcdsrecMain, "dtable");
                                        SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record] = new Record_Details_SP();

                                        for (int recLoop = 0; recLoop < xcdsrecMain.Tables["dtable"].Rows.Count; recLoop++)
                                        {
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordID = Convert.ToInt32(xcdsrecMain.Tables["dtable"].Rows[recLoop]["record_id"]);
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordName = xcdsrecMain.Tables["dtable"].Rows[recLoop]["record_name"].ToString();
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordCount = Convert.ToInt32(xcdsrecMain.Tables["dtable"].Rows[recLoop]["record_count"]);
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordUnder = Convert.ToInt32(xcdsrecMain.Tables["dtable"].Rows[recLoop]["record_under"]);
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].dateAdded = xcdsrecMain.Tables["dtable"].Rows[recLoop]["date_added"].ToString();
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].Comments = xcdsrecMain.Tables["dtable"].Rows[recLoop]["comments"].ToString();
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].isSerialNo = Convert.ToBoolean(xcdsrecMain.Tables["dtable"].Rows[recLoop]["isserialno"]);
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].isCategoryRecord = Convert.ToBoolean(xcdsrecMain.Tables["dtable"].Rows[recLoop]["iscategoryrecord"]);
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordRank = Convert.ToInt32(xcdsrecMain.Tables["dtable"].Rows[recLoop]["record_rank"]);
                                            SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].isString = Convert.ToBoolean(xcdsrecMain.Tables["dtable"].Rows[recLoop]["isstring"]);
                                        }//END: For LOOP for sp records	

                                        strSQL = "";
                                        /// <summary>
                                        /// Here the record id is the slot's own, and isNull is not
                                        /// set for empty values.
                                        /// </summary>
                                        strSQL = "select record_value from zalvitro_" + scripID + "_sh" + " where filing_id=" + intfillingID + " and headline_id =" + SFNG.headlineDetails[i].headlineID + " and record_id =" + SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordID + " and category_id ='" + SFNG.headlineDetails[i].categoryDetails[j].categoryID + "' ";
                                        SqlCommand scmd1 = new SqlCommand(strSQL, Conn);
                                        drPField = scmd1.ExecuteReader();
                                        while (drPField.Read())
                                            if (!drPField.IsDBNull(0))
                                                SFNG.headlineDetails[i].categoryDetails[j].recordDetails[record].recordValue = drPField.GetString(0);
                                        drPField.Close();

                                    }
                                    j++;
                                }
                            }
                        }



                        i++;
                    }
                }

				else
				{
					// A zero id skips every query and returns only these error fields.
					SFNG.errorCode=100;
					SFNG.errorDescription="No Latest Filling Found";
				}
			}
			catch(Exception e)
			{
				// The partly filled object is still returned after finally closes Conn; only
				// errorCode tells the caller the data may be incomplete.
				SFNG.errorCode=101;
				lblmsg.Text=e.Message+e.StackTrace;	
			}
			finally
			{
				Conn.Close();
			}
			return SFNG;
		}

		/// <summary>
		/// Turns a display label into a compact token by deleting the listed marks and spaces and
		/// spelling &amp; as "and" and % as "Percent". Order matters: the "i. " and "ii." prefixes
		/// are removed before every "." goes. Example: "Sub-total (A)(1)" loses its space, both
		/// pairs of parentheses and the hyphen, giving "SubtotalA1". A null argument throws on the
		/// first Replace.
		/// </summary>
		public string xmlReplace(string myStr)
		{
			//This replaces the string with out any characters.
			myStr=myStr.Replace("i. ","");
			myStr=myStr.Replace("ii.","");
			myStr=myStr.Replace(".","");
			myStr=myStr.Replace("&","and");
			myStr=myStr.Replace("%","Percent");
			myStr=myStr.Replace(",","");
			myStr=myStr.Replace(" ","");
			myStr=myStr.Replace("/","");
			myStr=myStr.Replace("(","");
			myStr=myStr.Replace(")","");
			myStr=myStr.Replace(" ","");
			myStr=myStr.Replace("+","");
			myStr=myStr.Replace("=","");
			myStr=myStr.Replace("-","");
			myStr=myStr.Replace("[","");
			myStr=myStr.Replace("]","");
			myStr=myStr.Replace("'","");

			return myStr;
			
		}


		/// <summary>
		/// Looks up the quarter code whose stored begin and end dates equal the two arguments and
		/// returns it as a double, using its own connection instead of Conn. When no row matches or
		/// the query fails, it returns whatever qtrCode held before the call.
		/// </summary>
		public double getQtrCode(string startDate,string endDate)
		{
			 
			string strSQL="";
			strSQL="select QtrCode from ZALVITRO_QTR_CODES where Date_bgn =@StartDate and Date_end =@EndDate";

			//Connection string is in base 64 format. hence converting in ascii string.
			//******************Connection string decrypted******************//
			byte[] bytarrConnectionStringTobeConverted =Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			// The setting holds base64 text; decoding it and reading the bytes as ASCII yields the
			// connection string, and doing this on every call keeps the lookup independent of the
			// query text other methods leave in ConnectionString.
			ConnectionString = System.Text.Encoding.ASCII.GetString(bytarrConnectionStringTobeConverted);
			//*****************Connection string decryption ends********************//
			
			SqlConnection sqlconnCorporateLookup = new SqlConnection(ConnectionString);

			try
			{

				sqlconnCorporateLookup.Open();
				SqlCommand scmdShareholdingpattern = new SqlCommand(strSQL,sqlconnCorporateLookup);
				// The dates are sent as string parameters, so SQL Server converts them to the
				// column type; a null argument becomes an empty string.
				scmdShareholdingpattern.Parameters.AddWithValue("@StartDate", startDate ?? "");
				scmdShareholdingpattern.Parameters.AddWithValue("@EndDate", endDate ?? "");

				SqlDataReader drProfile = scmdShareholdingpattern.ExecuteReader();

				if(drProfile.Read())
					qtrCode	=	drProfile.GetSqlDouble(0).Value;
				drProfile.Close();
			}
			catch(Exception ex)
			{
				// Errors go straight into the response output rather than into lblmsg.
				Response.Write(ex.Message+ex.StackTrace);
			}
			finally
			{
				// The local connection is closed in every case, even when Open itself failed.
				sqlconnCorporateLookup.Close();

			}

			return qtrCode;
		}

		/// <summary>
		/// Flags the filing rejected with the comment, finds its scrip id, commits, and only then
		/// sends the mails; no XML file is made on this path.
		/// </summary>
		private void cmdReject_Click(object sender, System.EventArgs e)
		{
			strType="rejected";
			intfillingID = Convert.ToInt32(Request.QueryString["Filling_ID"]);
			string strUpdFlg = "update ZALVITRO_SHAREHOLDING_MASTER set Approved_By_ZALVITRO=0,REJECTED_BY_ZALVITRO=1,ZALVITRO_COMMENTS =@Comments where FILLING_ID="+intfillingID+"";
			try
			{
				Conn.Open();
				trans = Conn.BeginTransaction();
				// Declared after BeginTransaction; stays 0 when no user row matches and is then
				// passed to sendMailToMakerAndChecker.
				long scripID=0;
				scmdShareholding = new SqlCommand(strUpdFlg,Conn);
				scmdShareholding.Parameters.AddWithValue("@Comments", txtComment.Text);
				scmdShareholding.Transaction=trans;
				scmdShareholding.ExecuteNonQuery();
				//get the scrip Id for getting this object detail while sending the mails.
				ConnectionString="";
                ConnectionString = "select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_SHAREHOLDING_MASTER where FILLING_ID =" + intfillingID + ")";
                
				scmdShareholding=new SqlCommand(ConnectionString,Conn);
				scmdShareholding.Transaction=trans;
				drShareholding=scmdShareholding.ExecuteReader();
				if(drShareholding.Read())
					scripID= (long)drShareholding.GetSqlDecimal(0);
				// The reader is closed before Commit, since the connection cannot commit while a
				// reader is open on it.
				drShareholding.Close();
				scmdShareholding.Dispose();
				cmdApprove.Enabled=false;
				cmdReject.Enabled=false;
				// The commit and close come before the mail calls, so a mail failure cannot undo
				// the rejection.
				trans.Commit();
				Conn.Close();
				// If either mail call throws, the catch shows the exception instead of the
				// rejection message, though the flags are already saved.
				SendMailAdmin();
				sendMailToMakerAndChecker(0, scripID);
				lblmsg.Text="ShareHolding Pattern Has Been Rejected";

			}
			catch(Exception exc)
			{
				lblmsg.Text=exc.Message+exc.StackTrace;
				// After Commit, SqlTransaction.Connection is null, so this rolls back only
				// failures that happen before the commit; a trans left from an earlier commit also
				// has a null Connection and is skipped.
				if(trans != null && trans.Connection != null)
					trans.Rollback();
			}
			finally
			{
				Conn.Close();

			}
		}

	}
}
