/*
 * Runs the command exchange over the serial port. Every message gets CR LF appended, is written
 * through m_dalroZo and answered by one read into a byte list, which becomes a string with one
 * character per byte. m_bBusy blocks a second exchange while one is running and is reset by
 * OpenPort and ClosePort. ActivateController toggles RTS and expects an answer containing LOGON or
 * the error marker; the public SendAndReceive adds error-marker and checksum checks on top of the
 * raw exchange; and ReleaseController ends the session with CLOC.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using ZendaRio;


namespace VallaTor
{

    public class CSerialCom
    {
        private bool m_bBusy;
        private string m_strPortName = "";

        private DalroZo.CDalroZo m_dalroZo = new DalroZo.CDalroZo();
        private QUALARELLibSafety.CLibSafety m_libSafety = new QUALARELLibSafety.CLibSafety();

        public CSerialCom()
        {
        }

        /// <summary>
        /// The finalizer also calls ClosePort, so m_dalroZo.Close runs even for an instance dropped
        /// without ClosePort.
        /// </summary>
        ~CSerialCom()
        {
            ClosePort();
        }

        /// <summary>
        /// Takes the number after the first three characters of the name, so COM12 yields 12. A
        /// shorter or non-numeric name throws and returns false. The name is stored only after Init
        /// succeeds.
        /// </summary>
        public bool OpenPort(string strPortName, uint nBaudRate_Baud)
        {
            string strNumber = "";
            int nCOMNo = 0;

            try
            {
                strNumber = strPortName.Substring(3);
                nCOMNo = Int32.Parse(strNumber);

                if (!m_dalroZo.Init(nCOMNo, nBaudRate_Baud))
                {
                    return false;
                }

                m_bBusy = false;
            }
            catch (Exception)
            {
                return false;
            }

            m_strPortName = strPortName;

            return true;
        }

        public bool ClosePort()
        {
            m_dalroZo.Close();
            m_bBusy = false;
            m_strPortName = "";

            return true;
        }

        public bool ActivateController(ref int nErrCode, CSendMsg sendMsg)
        {
            if (!EnterV24Mode(sendMsg.m_strMarkerErr))
            {
                nErrCode = (int)EErrQUALAREL.ERR_ACTIVATE_V24_MODE;
                return false;
            }

            return true;
        }

        public bool ReleaseController(ref int nErrCode)
        {
            string strAnswer = "";

            // Uses the raw exchange, so the CLOC answer is checked for neither the error marker
            // nor a checksum; only a failed write or read counts.
            if (!SendAndReceive(ref strAnswer, "CLOC"))
            {
                nErrCode = (int)EErrQUALAREL.ERR_DEACTIVATE_V24_MODE;
                return false;
            }

            return true;
        }

        public bool SendAndReceive(ref string strAnswer, ref int nErrCode, CSendMsg sendMsg)
        {
            string strCheckSumReceived = "";
            UInt64 nCheckSumReceived = 0;
            UInt64 nCheckSumCalculated = 0;
            string strDataToCheck = "";
            int nLenOwnCheckSum = 0;

            nErrCode = 0;
            strAnswer = "";

            if (!SendAndReceive(ref strAnswer, sendMsg.m_strMsg))
            {
                nErrCode = (int)EErrQUALAREL.ERR_SEND;
                return false;
            }

            // An answer containing the marker, such as INVALID COMMAND, is reported the same way
            // as a failed send.
            if (strAnswer.Contains(sendMsg.m_strMarkerErr))
            {
                nErrCode = (int)EErrQUALAREL.ERR_SEND;
                return false;
            }

            // Extract control checksum and regulate it.
            if (sendMsg.m_bControlCheckSumReceive)
            {
                char[] cArray = sendMsg.m_strDelimiter.ToCharArray();
                string[] splitString = strAnswer.Split(cArray);

                // Extract checksum.
                if (splitString.Length >= 1)
                {
                    try
                    {
                        // The checksum is the text after the last delimiter, with trailing CR, LF
                        // and > removed before it is parsed as an unsigned number.
                        strCheckSumReceived = splitString[splitString.GetUpperBound(0)];

                        char[] cArrayTrim = { '\r', '\n', '>' };
                        strCheckSumReceived = strCheckSumReceived.TrimEnd(cArrayTrim);
                        nCheckSumReceived = UInt64.Parse(strCheckSumReceived);

                        // The checked data is the answer without its last 11 characters, so a
                        // 40-character answer has its first 29 characters checked. Answers shorter
                        // than 11 characters fail as parse errors instead of reaching Substring.
                        nLenOwnCheckSum = strAnswer.Length - 11;
                        if (nLenOwnCheckSum < 0)
                        {
                            nErrCode = (int)EErrQUALAREL.ERR_PARSEDATA;
                            return false;
                        }

                        strDataToCheck = strAnswer.Substring(0, nLenOwnCheckSum);

                        nCheckSumCalculated = m_libSafety.CalculateCheckULong(strDataToCheck);

                        if (nCheckSumReceived != nCheckSumCalculated)
                        {
                            nErrCode = (int)EErrQUALAREL.ERR_CHECKSUM;
                            return false;
                        }

                        // On success the caller gets only the checked part, so the checksum never
                        // reaches the parsers.
                        strAnswer = strDataToCheck;

                    }
                    catch (Exception)
                    {
                        nErrCode = (int)EErrQUALAREL.ERR_PARSEDATA;
                        return false;
                    }
                }
                else
                {
                    nErrCode = (int)EErrQUALAREL.ERR_PARSEDATA;
                    return false;
                }
            } // if (sendMsg.m_bControlCheckSumReceive)

            return true;
        }

        /// <summary>
        /// Each byte becomes the char with the same code, so bytes 0 to 255 map one to one onto
        /// U+0000 to U+00FF with no text decoding.
        /// </summary>
        private bool SendAndReceive(ref string strAnswer, string strSendMsg)
        {
            List<byte> lbAnswer = new List<byte>();
            StringBuilder sb = new StringBuilder();

            if (!SendAndReceive(lbAnswer, strSendMsg))
            {
                return false;
            }

            foreach (byte bytei in lbAnswer)
            {
                sb.Append((char)bytei);
            }

            strAnswer = sb.ToString();

            return true;
        }

        private bool SendAndReceive(List<byte> lbAnswer, string strSendMsg)
        {
            // While m_bBusy is set, a further call fails at once instead of waiting. Every return
            // after the flag is set clears it again.
            if (m_bBusy)
            {
                return false;
            }

            m_bBusy = true;

            strSendMsg = strSendMsg + "\r\n";

            // send command message
            if (!m_dalroZo.Write(strSendMsg))
            {
                m_bBusy = false;
                return false;
            }

            // This only reserves room; the list can still grow past 1024 bytes while Read fills
            // it.
            lbAnswer.Capacity = 1024;

            // get answer and store it in lbAnswer
            if (!m_dalroZo.Read(lbAnswer, 10000))
            {
                m_bBusy = false;
                return false;
            }

            m_bBusy = false;
            return true;
        }

        private bool EnterV24Mode(string strMarkerAnswerErr)
        {
            string strSendMsg;
            string strAnswer = "";

            // An empty command goes out as just CR LF once the line end is appended.
            strSendMsg = "";

            // Always clear first RTS
            if (!m_dalroZo.ClearRTS())
            {
                return false;
            }

            // RTS is held low for 50 ms and then high for 200 ms before the first command is sent.
            Thread.Sleep(50);

            // Control RTS to activate V24 mode.
            if (!m_dalroZo.SetRTS())
            {
                return false;
            }

            Thread.Sleep(200);

            // Just a tiny EnterCommand.
            if (!SendAndReceive(ref strAnswer, strSendMsg))
            {
                return false;
            }

            // Both a LOGON answer and an answer with the error marker count as an active session;
            // anything else fails activation.
            if ((!strAnswer.Contains("LOGON")) && (!strAnswer.Contains(strMarkerAnswerErr)))
            {
                return false;
            }

            // Well done
            return true;
        }

    }
}
