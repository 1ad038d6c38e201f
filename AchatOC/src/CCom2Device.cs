/*
 * Shows a modal progress dialog while a device operation runs and returns the operation's results
 * through ref parameters. Connect and disconnect call straight through to Program.g_curAdapter.
 * Each fetch method follows the same steps. It creates a FormCom2Device, resets the output and
 * nErrCode, sets the progress text and starts the matching asynchronous call on the form. It then
 * blocks in ShowDialog until the form closes. Finally it takes the error code from the first entry
 * of DataUL and copies the form's result data into a new object for the caller.
 */
using System;
using System.Windows.Forms;
using VallaTor;

namespace AchatOC
{
    class CCom2Device
    {
        public bool DEVConnect()
        {
            return (Program.g_curAdapter.TunnelDEVConnect());
        }

        public bool DEVDisconnect()
        {
            return (Program.g_curAdapter.TunnelDEVDisconnect());
        }

        public bool DEVFetchSampleList(ref CListSampleRec lstSampleRecs, ref int nErrCode)
        {
            FormCom2Device fCom2Device;
            try
            {
                fCom2Device = new FormCom2Device();
                nErrCode = 0;
                // Clear acts on the object the caller passed in, so a failed start or an empty
                // DataUL leaves the caller with an emptied list, not its old contents.
                lstSampleRecs.Clear();
                fCom2Device.Doing = Program.g_resMan.GetString("strDataAdjLoading") + "...";
                // If the asynchronous call cannot be started, false is returned without showing
                // the dialog.
                if (!fCom2Device.AsyncDEVFetchSampleList())
                {
                    return false;
                }
                DialogResult nDlgResult = fCom2Device.ShowDialog();
                fCom2Device.Dispose();
                // With no status entry there is no error code, so the result is false while
                // nErrCode stays 0.
                if (fCom2Device.DataUL.Count < 1)
                {
                    return false;
                }
                nErrCode = (int)fCom2Device.DataUL[0];
                lstSampleRecs = new CListSampleRec(fCom2Device.DataSampleRecs);
                // The error code and data are assigned before the dialog result is checked. A run
                // that did not end with OK still returns false, but the caller gets its error code
                // and data.
                if (nDlgResult != DialogResult.OK)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception here, including one from the cast of DataUL[0], ends as false.
                // nErrCode keeps the last value it was given.
                return false;
            }
            return true;
        }

        public bool DEVGetHeadRecord(ref CHeadRecord headRecord, ref int nErrCode, 
                                     string strSampleName, 
                                     string strSerNoHead)
        {
            FormCom2Device fCom2Device;
            try
            {
                fCom2Device = new FormCom2Device();
                nErrCode = 0;
                // As with the list methods, the caller's record is reset in place before the
                // device is asked for anything.
                headRecord.Reset();
                fCom2Device.Doing = Program.g_resMan.GetString("strDataAdjLoading") + "...";
                if (!fCom2Device.AsyncDEVGetHeadRecord(strSampleName, strSerNoHead))
                {
                    return false;
                }
                DialogResult nDlgResult = fCom2Device.ShowDialog();
                fCom2Device.Dispose();
                if (fCom2Device.DataUL.Count < 1)
                {
                    return false;
                }
                nErrCode = (int)fCom2Device.DataUL[0];
                headRecord = new CHeadRecord(fCom2Device.DataHeadRecord);
                if (nDlgResult != DialogResult.OK)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool DEVGetSnapshots(ref CListMVals lmvSnapshots, ref int nErrCode, 
                                    string strSampleName)
        {
            FormCom2Device fCom2Device;
            try
            {
                fCom2Device = new FormCom2Device();
                nErrCode = 0;
                lmvSnapshots.Clear();
                fCom2Device.Doing = Program.g_resMan.GetString("strDataAdjLoading") + "...";
                if (!fCom2Device.AsyncDEVGetSnapshots(strSampleName))
                {
                    return false;
                }
                DialogResult nDlgResult = fCom2Device.ShowDialog();
                fCom2Device.Dispose();
                if (fCom2Device.DataUL.Count < 1)
                {
                    return false;
                }
                nErrCode = (int)fCom2Device.DataUL[0];
                lmvSnapshots = new CListMVals(fCom2Device.Snapshots);
                if (nDlgResult != DialogResult.OK)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


    }
}
