/*
 * Drives a serial-connected controller through request/answer commands. Each fetch method
 * activates the controller, sends one command built as a CSendMsg with the protocol's error marker
 * and a comma delimiter, releases the controller, and only then hands the answer text to CDevices
 * for parsing. All methods share one CSerialCom, so the open port and its busy state are common to
 * them, and DEVOpenConnection must succeed before any fetch. Results come back through ref
 * parameters, with false and a code in nErrCode on failure.
 */
using System;
using ZendaRio;

namespace VallaTor
{
    public class CConnection
    {
        private CSerialCom m_serCOM = new CSerialCom();
        private CDevices m_devices = new CDevices();
        private CProtocol m_prot = new CProtocol();

        /// <summary>
        /// Fixed rate passed to OpenPort; DEVOpenConnection offers no way to choose another.
        /// </summary>
        private const UInt32 m_uiBaudrate_Baud = 9600;

        public bool DEVOpenConnection(string strCOMPort)
        {
            if (!m_serCOM.OpenPort(strCOMPort, m_uiBaudrate_Baud))
            {
                return false;
            }

            return true;
        }

        public bool DEVCloseConnection()
        {
            m_serCOM.ClosePort();

            return true;
        }

        /// <summary>
        /// Reads the sample list with the GAPB command. Unlike the other fetches, it queries the
        /// adapter type between activation and the main command, and a failed adapter query aborts
        /// the fetch.
        /// </summary>
        public bool DEVFetchSampleList(ref CListSampleRec lstSampleRecs, ref int nErrCode)
        {
            CSendMsg sendmsg = new CSendMsg(m_prot.MarkerErr, ",");
            sendmsg.m_strMsg = "GAPB";
            string strAnswer = "";
            var adapterType = EAdapterType.ADAPTERTYPE_NA;
            int nErrCodeLoc = 0;

            nErrCode = 0;

            // Cleared up front so that the empty-list result further down never returns records
            // from an earlier call.
            lstSampleRecs.Clear();


            if (!m_serCOM.ActivateController(ref nErrCode, sendmsg))
            {
                return false;
            }

            if (!GetAdapterType(ref adapterType, ref nErrCode))
            {
                // Release is still attempted on this path. Its own error goes to nErrCodeLoc, so
                // the caller sees the adapter error in nErrCode.
                m_serCOM.ReleaseController(ref nErrCodeLoc);
                return false;
            }


            if (!m_serCOM.SendAndReceive(ref strAnswer, ref nErrCode, sendmsg))
            {
                // It is not an error, is an empty list fetched from device
                nErrCode = 0;
                // Any SendAndReceive failure ends here as success with an empty list, whether it
                // was a read failure, the error marker or a checksum mismatch. The release result
                // is ignored.
                m_serCOM.ReleaseController(ref nErrCodeLoc);
                return true;
            }

            // Releasing before parsing keeps the controller from staying active when the answer
            // cannot be parsed. A failed release fails the call even though an answer arrived.
            if (!m_serCOM.ReleaseController(ref nErrCode))
            {
                return false;
            }

            if (!m_devices.DEVExtractSampleList(ref lstSampleRecs, strAnswer))
            {
                nErrCode = (int)EErrQUALAREL.ERR_PARSEDATA;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fetches one head record's raw values with GMSK; for sample S1 and serial 1234 the
        /// command is GMSK,S1,1234. Unlike the list fetches, a failed exchange counts as an error
        /// here.
        /// </summary>
        public bool DEVGetHeadRecord(ref CHeadRecord headRecord, ref int nErrCode, string strSampleName, string strSerNoHead)
        {
            CSendMsg sendmsg = new CSendMsg(m_prot.MarkerErr, ",");
            sendmsg.m_strMsg = "GMSK," + strSampleName + "," + strSerNoHead;
            string strAnswer = "";
            string strSampleNameExtracted = "";
            int nErrCodeLoc = 0;

            nErrCode = 0;

            headRecord.Reset();


            if (!m_serCOM.ActivateController(ref nErrCode, sendmsg))
            {
                return false;
            }

            if (!m_serCOM.SendAndReceive(ref strAnswer, ref nErrCode, sendmsg))
            {
                m_serCOM.ReleaseController(ref nErrCodeLoc);
                return false;
            }

            if (!m_serCOM.ReleaseController(ref nErrCode))
            {
                return false;
            }

            if (!m_devices.DEVExtractHeadRecord(ref headRecord, ref strSampleNameExtracted, strAnswer))
            {
                nErrCode = (int)EErrQUALAREL.ERR_PARSEDATA;
                return false;
            }

            // The answer must name exactly the requested sample; otherwise it is treated as a
            // parse error.
            if (strSampleNameExtracted != strSampleName)
            {
                nErrCode = (int)EErrQUALAREL.ERR_PARSEDATA;
                return false;
            }

            // Grep no relevant data from extracted serial no.
            if (!headRecord.m_strSerNo.Contains(strSerNoHead))
            {
                // The returned serial only has to contain the requested one, so AB1234 passes for
                // a request of 1234.
                nErrCode = (int)EErrQUALAREL.ERR_PARSEDATA;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the snapshot list of one sample with GSNS,&lt;name&gt;. It follows the same
        /// activate, send, release and parse order as DEVFetchSampleList, but without the adapter
        /// query.
        /// </summary>
        public bool DEVGetSnapshots(ref CListMVals lmvSnapshots, ref int nErrCode, string strSampleName)
        {
            CSendMsg sendmsg = new CSendMsg(m_prot.MarkerErr, ",");
            sendmsg.m_strMsg = "GSNS," + strSampleName;
            string strAnswer = "";
            int nErrCodeLoc = 0;

            nErrCode = 0;

            lmvSnapshots.Clear();

            if (!m_serCOM.ActivateController(ref nErrCode, sendmsg))
            {
                return false;
            }


            if (!m_serCOM.SendAndReceive(ref strAnswer, ref nErrCode, sendmsg))
            {
                // It is not an error, an empty Snapshotslist 
                nErrCode = 0;
                m_serCOM.ReleaseController(ref nErrCodeLoc);
                return true;
            }

            if (!m_serCOM.ReleaseController(ref nErrCode))
            {
                return false;
            }

            if (!m_devices.DEVExtractSnapshots(ref lmvSnapshots, strAnswer))
            {
                nErrCode = (int)EErrQUALAREL.ERR_PARSEDATA;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends MAID inside a session the caller has already activated, since it does no
        /// activation or release of its own. The received checksum check is turned off, and an
        /// unrecognised answer maps to ERR_ADAPTER.
        /// </summary>
        private bool GetAdapterType(ref EAdapterType adapterType, ref int nErrCode)
        {
            CSendMsg sendmsg = new CSendMsg(m_prot.MarkerErr, ",");
            sendmsg.m_strMsg = "MAID";
            sendmsg.m_bControlCheckSumReceive = false;
            string strAnswer = "";

            nErrCode = 0;

            adapterType = EAdapterType.ADAPTERTYPE_NA;

            if (!m_serCOM.SendAndReceive(ref strAnswer, ref nErrCode, sendmsg))
            {
                return false;
            }

            if (!m_devices.DEVExtractType(ref adapterType, strAnswer))
            {
                nErrCode = (int)EErrQUALAREL.ERR_ADAPTER;
                return false;
            }

            return true;
        }
    }
}
