/*
 * Holds one category within a filing, with its identity, rank, parent references, flags, comment
 * text, the Record_Details_SP entries it contains, and an error code with description.
 * Headline_Details keeps an array of these objects, so each category sits between a headline and
 * its records.
 */
namespace EvroTra.approveFilings
{
    public class Category_Details
    {
        public string categoryID;
        public string categoryCode;
        public long categoryRank;
        public string categoryUnder;
        public string CategoryName;
        public bool isMandatory;
        public bool isHeading;
        public bool isVariable;
        public long headlineID;
        public string Commnets;
        public Record_Details_SP[] recordDetails;
        public long errorCode;
        public string errorDescription;
        public int num;

        public Category_Details()
        {
            categoryID = "";
            categoryCode = "";
            categoryRank = 0;
            categoryUnder = "";
            CategoryName = "";
            isMandatory = false;
            isHeading = false;
            isVariable = false;
            headlineID = 0;
            Commnets = "";
            // The default constructor builds a one-element array holding a blank record, so
            // recordDetails[0] can be read at once without a null check.
            recordDetails = new Record_Details_SP[1];
            recordDetails[0] = new Record_Details_SP();
            errorCode = 0;
            errorDescription = "";
            num = 0;
        }

        /// <summary>
        /// Only the array is set here: its num slots are all null, every other string field stays
        /// null, and the num field stays 0.
        /// </summary>
        public Category_Details(int num)
        {
            recordDetails = new Record_Details_SP[num];
        }
    }
}
