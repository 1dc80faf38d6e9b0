/*
 * Plain data holders for filing form details, error results, login values and verification
 * results, with no behaviour beyond setting defaults. FormDetailsITF carries the arrays recDet and
 * valueDet, whose contents depend on the constructor chosen, and callers fill every other field
 * themselves.
 */
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;


namespace EvroTra.approveFilings
{
    public class FormDetailsITF
    {
        /// <summary>
        /// Both constructors give recDet and valueDet the same length.
        /// </summary>
        public RecordDetailsITF[] recDet;
        public ValuesDetailsITF[] valueDet;

        public long formID;
        public string FormName;
        public string FormDescription;
        public string FormHeadline;
        public string FormRegulations;
        public string SEBIAct;
        public long errorCode;
        public string errorDescription;
        public long NumEntities;
        public long NumRecordCount;
        public string uploadeddate;
        public FormDetailsITF()
        {
            // The default constructor makes one-element arrays holding constructed entries, so
            // index 0 can be read without a null check.
            valueDet = new ValuesDetailsITF[1];
            valueDet[0] = new ValuesDetailsITF();
            recDet = new RecordDetailsITF[1];
            recDet[0] = new RecordDetailsITF();
            formID = 0;
            FormName = "";
            FormDescription = "";
            FormHeadline = "";
            FormRegulations = "";
            SEBIAct = "";
            errorCode = 0;
            errorDescription = "";
            NumEntities = 0;
            NumRecordCount = 0;
            uploadeddate = "";
        }
        public FormDetailsITF(long countID)
        {
            // The slots start null: a countID of 3 gives two arrays of three nulls that the caller
            // must fill. A negative countID throws when the arrays are allocated. uploadeddate is
            // not set here, so it stays null, while the default constructor sets it to an empty
            // string.
            valueDet = new ValuesDetailsITF[countID];
            recDet = new RecordDetailsITF[countID];
            formID = 0;
            FormName = "";
            FormDescription = "";
            FormHeadline = "";
            FormRegulations = "";
            SEBIAct = "";
            errorCode = 0;
            errorDescription = "";
            NumEntities = 0;
            NumRecordCount = 0;
        }
    }
    public class Error_Details_InsiderTrading
    {
        public long errCode;
        public string errDesc;
        public Error_Details_InsiderTrading()
        {
            errCode = 0;
            errDesc = "";
        }
    }
    public class Login_Details_InsiderTrading
    {
        public string loginID;
        public string loginPassword;
        public long userID;
        public long scripID;
        public Login_Details_InsiderTrading()
        {
            loginID = "";
            loginPassword = "";
            userID = 0;
            scripID = 0;
        }
    }
    public class Verify_InsiderTrading
    {
        /// <summary>
        /// Defaults to false, so a result that is never filled in reads as not verified.
        /// </summary>
        public bool isVerified;
        public string verifiedComments;
        public long errorCode;
        public string errorDescription;
        public Verify_InsiderTrading()
        {
            isVerified = false;
            verifiedComments = "";
            errorCode = 0;
            errorDescription = "";
        }
    }
}
