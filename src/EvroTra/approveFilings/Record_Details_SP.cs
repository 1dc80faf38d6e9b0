/*
 * Describes one record inside a category, with its ID, name, parent reference, count, rank, value
 * text, several flags and an error code with description. Category_Details keeps an array of
 * these, at the bottom of the Shareholding_Details to Headline_Details to Category_Details chain.
 */
namespace EvroTra.approveFilings
{
    public class Record_Details_SP
    {
        public long recordID;
        public string recordName;
        public bool isActive;
        public long recordUnder;
        public long recordCount;
        public string dateAdded;
        public string Comments;
        public bool isSerialNo;
        public bool isCategoryRecord;
        public long recordRank;
        public string recordValue;
        public bool isNull;
        public bool isString;
        public long errorCode;
        public string errorDescription;
        /// <summary>
        /// Every string starts as "" and every number and flag starts at 0 or false, so a new
        /// record has no null strings.
        /// </summary>
        public Record_Details_SP()
        {
            recordID = 0;
            recordName = "";
            isActive = false;
            recordUnder = 0;
            recordCount = 0;
            dateAdded = "";
            Comments = "";
            isSerialNo = false;
            isCategoryRecord = false;
            recordRank = 0;
            recordValue = "";
            isNull = false;
            isString = false;
            errorCode = 0;
            errorDescription = "";
        }
    }
}
