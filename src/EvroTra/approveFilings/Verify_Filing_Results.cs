/*
 * Carries only an error code and description, starting at 0 and "".
 */
namespace EvroTra.approveFilings
{
    public class Verify_Filing_Results
    {
        public long errorCode;
        public string errorDescription;

        public Verify_Filing_Results()
        {
            errorCode = 0;
            errorDescription = "";
        }
    }
}
