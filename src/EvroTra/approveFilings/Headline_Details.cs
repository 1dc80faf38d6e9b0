/*
 * Holds one headline of a filing, with its ID, name, code, type, rank, active flag and quarter,
 * plus the Category_Details array beneath it and error fields. Shareholding_Details keeps an array
 * of these.
 */
namespace EvroTra.approveFilings
{
    public class Headline_Details
    {
        public long headlineID;
        public string headlineName;
        public string headlineCode = "";
        public string headlineType;
        public bool isActive;
        public string dateAdded;
        public long headlineRank;
        public Category_Details[] categoryDetails;
        public string quarterEnded;
        public long errorCode;
        public string errorDescription;
        public int num;

        public Headline_Details()
        {
            headlineID = 0;
            headlineName = "";
            headlineType = "";
            isActive = false;
            dateAdded = "";
            headlineRank = 0;
            headlineCode = "";
            // Like the other default constructors, this starts with one blank category already in
            // place instead of an empty array.
            categoryDetails = new Category_Details[1];
            categoryDetails[0] = new Category_Details();
            quarterEnded = "";
            errorCode = 0;
            errorDescription = "";
            num = 0;
        }

        /// <summary>
        /// The array slots are null, but headlineCode is still "" from its field initializer, while
        /// the other strings stay null.
        /// </summary>
        public Headline_Details(int num)
        {
            categoryDetails = new Category_Details[num];
        }
    }
}
