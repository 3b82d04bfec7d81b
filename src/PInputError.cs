/*
 * Builds an input exception whose message is the static ErrorIDMessage prefix followed by the
 * error ID text, which is also passed to the base separately.
 */
namespace ZenroZa.UI.Input
{
    public class PInputError : PInputException
    {
        private static string s_ErrorIDMessage = "Error ID# ";

        public PInputError(string errorIDText)
            : base(ErrorIDMessage + errorIDText, errorIDText)
        {
        }

        /*** Properties ***/

        public static string ErrorIDMessage
        {
            get { return s_ErrorIDMessage; }
            set { s_ErrorIDMessage = value; }
        }
    }
}
