/*
 * Calls CConnection directly, with no window open, against a running controller process. The tests
 * cover reading the whole sample list field by field, reading a head record and snapshots under a
 * comma-decimal culture, and the error codes for a missing controller, an unknown sample and a
 * corrupted checksum. Each test uses its own port names, so a link left over from one test cannot
 * answer another. Every connection is opened, used and closed in that order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using VallaTor;
using Xunit;

namespace AchatOC.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void FetchSampleList_ReadsEverySampleOfTheController()
        {
            using (new Controller("COM11"))
            {
                CConnection con = new CConnection();
                CListSampleRec lst = new CListSampleRec();
                // Starts at -1, so the later check for 0 proves that the fetch wrote it.
                int nErr = -1;

                Assert.True(con.DEVOpenConnection("COM11"));
                Assert.True(con.DEVFetchSampleList(ref lst, ref nErr));
                con.DEVCloseConnection();

                Assert.Equal(0, nErr);
                // The records come back in the controller's order. For OUTFLOW and PRESSURE only
                // some fields are checked.
                Assert.Equal(new[] { "INFLOW", "OUTFLOW", "PRESSURE" }, lst.Select(s => s.m_strName));

                CSampleRec inflow = lst[0];
                Assert.False(inflow.m_bCalTest);
                Assert.Equal(0, inflow.m_byRoutine);
                Assert.Equal(1, inflow.m_sID);
                Assert.Equal(new DateTime(2026, 11, 30, 8, 0, 0), inflow.m_dtStart);
                Assert.Equal(new DateTime(2026, 12, 5, 8, 0, 0), inflow.m_dtStop);
                Assert.True(inflow.m_bReady);
                Assert.Equal(400, inflow.m_nMeasRange_mgl);
                Assert.Equal(5, inflow.m_nMeasNumDesired);
                Assert.Equal(7200, inflow.m_nDuration_min);
                Assert.Equal(1, inflow.m_nTimeFactor);
                Assert.Equal(1440, inflow.m_dInterval);
                Assert.Equal(510, inflow.m_dVolBottle_ml);
                Assert.Equal(250, inflow.m_dVolFill_ml);
                Assert.True(inflow.m_bAutoTemp);
                Assert.False(inflow.m_bGLP);
                Assert.Equal(new[] { "10011", "10012" }, inflow.m_lHeadRecords.Select(h => h.m_strSerNo));

                CSampleRec outflow = lst[1];
                Assert.Equal(2, outflow.m_byRoutine);
                Assert.Equal(60, outflow.m_nTimeFactor);
                Assert.Equal(3600, outflow.m_dInterval);
                Assert.True(outflow.m_bGLP);
                Assert.Equal(1, outflow.m_dDilution);
                Assert.Equal(25, outflow.m_nTemperature_C);
                Assert.Equal(300, outflow.m_nHeight_m);
                Assert.Equal(980, outflow.m_nBarPres_hPa);

                CSampleRec pressure = lst[2];
                Assert.True(pressure.m_bCalTest);
                Assert.False(pressure.m_bReady);
                Assert.Equal(3, pressure.m_byRoutine);
                Assert.Equal(new[] { "10031" }, pressure.m_lHeadRecords.Select(h => h.m_strSerNo));
            }
        }

        [Fact]
        public void HeadRecordAndSnapshots_ReturnTheRawValuesInOrder_WhateverTheLocale()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so 496.5 and 1003.25 only come out
            // right when the replies are parsed independently of the thread culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (new Controller("COM12"))
                {
                    CConnection con = new CConnection();
                    CHeadRecord hr = new CHeadRecord();
                    CListMVals lmv = new CListMVals();
                    int nErr = -1;

                    Assert.True(con.DEVOpenConnection("COM12"));
                    Assert.True(con.DEVGetHeadRecord(ref hr, ref nErr, "OUTFLOW", "10022"));
                    Assert.Equal("10022", hr.m_strSerNo);
                    Assert.Equal(new double[] { 500, 496.5, 493, 490.5, 488, 486.5 }, hr.m_ldMValsRaw);

                    Assert.True(con.DEVGetSnapshots(ref lmv, ref nErr, "PRESSURE"));
                    con.DEVCloseConnection();
                    Assert.Equal(new[] { 30, 90 }, lmv.Select(mv => mv.m_nTimeElapsed_s));
                    Assert.Equal(new[] { 1001, 1003.25 }, lmv.Select(mv => mv.m_dValueRaw));
                }
            }
            finally
            {
                // Restored in finally because the culture belongs to the runner's thread and would
                // otherwise carry over into later tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ErrorCodes_NoControllerUnknownSampleAndBadChecksum()
        {
            CConnection con = new CConnection();
            CListSampleRec lst = new CListSampleRec();
            CHeadRecord hr = new CHeadRecord();
            int nErr = 0;

            // Nothing on the link: the port does not open and the controller can't be woken.
            Assert.False(con.DEVOpenConnection("COM13"));
            Assert.False(con.DEVFetchSampleList(ref lst, ref nErr));
            // nErr started at 0, so the 21 must come from the failed fetch. ProgramTests shows the
            // same code with the name ERR_ACTIVATE_V24_MODE.
            Assert.Equal(21, nErr);

            // The same CConnection is opened again for each new controller, so a connection that
            // failed or was closed must be reusable.
            using (new Controller("COM13"))
            {
                Assert.True(con.DEVOpenConnection("COM13"));
                Assert.False(con.DEVGetHeadRecord(ref hr, ref nErr, "NOPE", "10011"));
                Assert.Equal(20, nErr);
                con.DEVCloseConnection();
            }

            // With --bad-checksum the controller's answers fail their checksum, and the connection
            // reports this as 32.
            using (new Controller("COM14", "--bad-checksum"))
            {
                Assert.True(con.DEVOpenConnection("COM14"));
                Assert.False(con.DEVGetHeadRecord(ref hr, ref nErr, "INFLOW", "10011"));
                Assert.Equal(32, nErr);
                con.DEVCloseConnection();
            }
        }
    }
}
