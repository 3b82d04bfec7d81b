using System;

namespace ZenroZa.UI.Input
{
    public class PInputException : Exception
    {
        private string m_ErrorID;

        public PInputException(string message, string errorID)
            : base(message)
        {
            m_ErrorID = errorID;
        }

        /*** Properties ***/

        public string ErrorID
        {
            get { return m_ErrorID; }
        }
    }
}
