/*
 * Sits at the top of a filing: scrip and user IDs, filing ID, scrip name and quarter, plus an
 * array of Headline_Details, each holding Category_Details that hold Record_Details_SP. The
 * default constructor chain creates one blank headline, category and record.
 */
namespace EvroTra.approveFilings
{
    public class Shareholding_Details
    {
        public long scripID;
        public long userID;
        public Headline_Details[] headlineDetails;
        public string scripName;
        public string quaterlyEnded;
        public long errorCode;
        public string errorDescription;
        public long filingID;
        public int num;

        public Shareholding_Details()
        {
            scripID = 0;
            userID = 0;
            // With one blank headline at index 0,
            // headlineDetails[0].categoryDetails[0].recordDetails[0] can be read straight away.
            headlineDetails = new Headline_Details[1];
            headlineDetails[0] = new Headline_Details();
            scripName = "";
            quaterlyEnded = "";
            errorCode = 0;
            errorDescription = "";
            filingID = 0;
            num = 0;
        }
        /// <summary>
        /// This constructor sets only the array; its num slots are null and the num field stays 0.
        /// </summary>
        public Shareholding_Details(int num)
        {
            headlineDetails = new Headline_Details[num];
        }
    }
}
