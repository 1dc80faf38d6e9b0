/*
 * Carries a login ID, scrip ID and password together with an error code and description, all
 * starting empty or zero.
 */
namespace EvroTra.approveFilings
{
    public class Login_Details_SP
    {
        public string loginID;
        public long scripID;
        public string password;
        public long errorCode;
        public string errorDescription;
        public Login_Details_SP()
        {
            loginID = "";
            scripID = 0;
            password = "";
            errorCode = 0;
            errorDescription = "";
        }
    }
}
