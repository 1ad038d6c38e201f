using VallaTor;

namespace AchatOC
{
    /// <summary>
    /// The connection to the device on the serial port stored in the settings; each Tunnel call
    /// hands on to the VallaTor connection with the same arguments.
    /// </summary>
    class CAdapter
    {
        private CConnection m_connection = new CConnection();

        public bool TunnelDEVConnect()
        {
            return m_connection.DEVOpenConnection(Properties.Settings.Default.strLastCOMPort);
        }

        public bool TunnelDEVDisconnect()
        {
            return m_connection.DEVCloseConnection();
        }

        public bool TunnelDEVFetchSampleList(ref CListSampleRec lstSampleRecs, ref int nErrCode)
        {
            return m_connection.DEVFetchSampleList(ref lstSampleRecs, ref nErrCode);
        }

        public bool TunnelDEVGetHeadRecord(ref CHeadRecord headRecord, ref int nErrCode,
                                           string strSampleName, string strSerNoHead)
        {
            return m_connection.DEVGetHeadRecord(ref headRecord, ref nErrCode, strSampleName, strSerNoHead);
        }

        public bool TunnelDEVGetSnapshots(ref CListMVals lmvSnapshots, ref int nErrCode, string strSampleName)
        {
            return m_connection.DEVGetSnapshots(ref lmvSnapshots, ref nErrCode, strSampleName);
        }
    }
}
