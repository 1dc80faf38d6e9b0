/*
 * Holds an approval flag and verification comments, plus an error code and description, all
 * starting false, 0 or empty.
 */
namespace EvroTra.approveFilings
{
    public class Verify_SH_Details
    {
        public bool isApporved;
        public string verifiedComments;
        public long errorCode;
        public string errorDescription;

        public Verify_SH_Details()
        {
            isApporved = false;
            verifiedComments = "";
            errorCode = 0;
            errorDescription = "";
        }
    }
}
