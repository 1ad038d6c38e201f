/*
 * Holds the prompt and error-marker strings of the controller protocol and strips framing from
 * answers.
 */
using System;

namespace VallaTor
{
    public class CProtocol
    {
        private const string m_Prompt = ">";
        private const string m_MarkerErr = "INVALID COMMAND";

        // Properties
        public string Prompt
        {
            get { return CProtocol.m_Prompt; }
        }


        // Properties
        public string MarkerErr
        {
            get { return CProtocol.m_MarkerErr; }
        }

        /// <summary>
        /// Removes any trailing run of CR, LF and &gt; characters, so 1,2\r\n&gt; becomes 1,2. It
        /// returns true in every case.
        /// </summary>
        public bool ExtractAnswerFrame(ref string strData, string strAnswerStream)
        {
            strData = "";

            char[] cArray = { '\r', '\n', '>' };
            strData = strAnswerStream.TrimEnd(cArray);

            return true;
        }
    }
}
