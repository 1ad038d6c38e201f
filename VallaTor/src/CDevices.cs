/*
 * Turns the answer text of controller commands into the program's record types. Each public method
 * first passes the raw answer through CProtocol.ExtractAnswerFrame, then splits it on commas (the
 * sample list also on carriage returns) and reads fields by fixed position. In the sample,
 * head-record and snapshot parsers, a parse or index error is caught and reported as false, and
 * entries already added to an output list stay there. Values with a fraction are parsed with the
 * invariant culture, so a dot is the decimal separator.
 */
using System.Globalization;
using System;
using ZendaRio;

namespace VallaTor
{
    class CDevices
    {
        private CProtocol m_prot = new CProtocol();

        /// <summary>
        /// Picks the adapter type by substring: data containing 100 gives OC100, otherwise 110
        /// gives OC110, and anything else returns false with the type left at ADAPTERTYPE_NA. The
        /// 100 test comes first, so data containing both, such as 1100, yields OC100.
        /// </summary>
        public bool DEVExtractType(ref EAdapterType adapterType, string strAnswer)
        {

            string strData = "";
            adapterType = EAdapterType.ADAPTERTYPE_NA;

            if (m_prot.ExtractAnswerFrame(ref strData, strAnswer))
            {
                if (strData.Contains("100"))
                {
                    adapterType = EAdapterType.OC100;
                }
                else if (strData.Contains("110"))
                {
                    adapterType = EAdapterType.OC110;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Expects answer lines in pairs separated by carriage returns: an even line carries the
        /// sample fields, and the following odd line carries its head-record fields.
        /// </summary>
        public bool DEVExtractSampleList(ref CListSampleRec lstSampleRecs, string strAnswer)
        {

            NumberFormatInfo nfi = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;

            CSampleRec sampleRec = null;
            String strFieldsAll = "";
            int nFieldsRecord = 0;
            byte byNDataAtRecord = 0;
            int i;
            String[] strFields;
            String[] strRec;
            String[] strHeadFields;
            CHeadRecord headRecord;

            // Clear call list at first.
            lstSampleRecs.Clear();

            if (m_prot.ExtractAnswerFrame(ref strFieldsAll, strAnswer))
            {
                try
                {
                    strRec = strFieldsAll.Split('\r');
                    nFieldsRecord = strRec.Length / 2;

                    for (i = 0; i < nFieldsRecord; i++)
                    {
                        // A line with too few fields makes an index throw
                        // IndexOutOfRangeException, which the catch below turns into false.
                        strFields = strRec[i * 2].Split(',');
                        strHeadFields = strRec[i * 2 + 1].Split(',');
                        sampleRec = new CSampleRec();

                        sampleRec.m_bCalTest = false;
                        if (byte.Parse(strFields[0]) == 1)
                        {
                            sampleRec.m_bCalTest = true;
                        }

                        sampleRec.m_byRoutine = byte.Parse(strFields[2]);

                        sampleRec.m_sID = short.Parse(strFields[3]);

                        sampleRec.m_strName = strFields[4];

                        // A bad date returns false directly, keeping the records already added to
                        // lstSampleRecs.
                        if (!ExtractDateTime(ref sampleRec.m_dtStart, strFields[5]))
                        {
                            return false;
                        }
                        if (!ExtractDateTime(ref sampleRec.m_dtStop, strFields[6]))
                        {
                            return false;
                        }

                        sampleRec.m_bReady = false;
                        // Only the status value 2 marks the sample ready.
                        if (byte.Parse(strFields[7]) == 2)
                        {
                            sampleRec.m_bReady = true;
                        }

                        sampleRec.m_nMeasRange_mgl = int.Parse(strFields[10]);
                        sampleRec.m_nMeasNumDesired = int.Parse(strFields[11]);
                        sampleRec.m_nDuration_min = int.Parse(strFields[12]);

                        // Skipped when no measurement count is given, which also avoids a division
                        // by zero. In that case the time factor and interval are not set here.
                        if (sampleRec.m_nMeasNumDesired > 0)
                        {
                            sampleRec.m_nTimeFactor = 1; // sec.
                            // Durations below 1381 use factor 60 and longer ones keep factor 1.
                            // For example, 1440 with 24 measurements stays at factor 1 and gives
                            // an interval of 60.
                            if (sampleRec.m_nDuration_min < 1381)
                            {
                                sampleRec.m_nTimeFactor = 60; // min.
                            }
                            // The division keeps the fraction, e.g. 60 * 10 / 7 gives 85.71.
                            sampleRec.m_dInterval = (double)sampleRec.m_nTimeFactor * sampleRec.m_nDuration_min /
                                sampleRec.m_nMeasNumDesired;
                        }


                        // With the invariant culture, 250.5 parses as two hundred fifty and a half
                        // whatever the machine's locale.
                        sampleRec.m_dVolBottle_ml = double.Parse(strFields[13], nfi);
                        sampleRec.m_dVolFill_ml = double.Parse(strFields[14], nfi);
                        sampleRec.m_dDilution = double.Parse(strFields[15], nfi);

                        sampleRec.m_bAutoTemp = false;
                        // Any value from 128 to 255 turns automatic temperature on; a value above
                        // 255 makes byte.Parse throw.
                        if (byte.Parse(strFields[16]) > 127)
                        {
                            sampleRec.m_bAutoTemp = true;
                        }

                        sampleRec.m_bGLP = false;
                        if (byte.Parse(strFields[17]) == 1)
                        {
                            sampleRec.m_bGLP = true;
                        }

                        // Stamped with the local time at parsing, not with a value from the
                        // device.
                        sampleRec.m_dtCurrent = new DateTime(System.DateTime.Now.Ticks);

                        // Number of serial numbers on the head line. They start at its field 1, so
                        // a count of 2 reads fields 1 and 2.
                        byNDataAtRecord = byte.Parse(strFields[18]);

                        // Read headrecord
                        for (int j = 0; j < byNDataAtRecord; j++)
                        {
                            headRecord = new CHeadRecord();

                            headRecord.m_strSerNo = strHeadFields[j + 1];

                            sampleRec.m_lHeadRecords.Add(headRecord);
                        }
                        // Read Aditional data for manual recording
                        if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.BSBiStirrTemp)
                        {
                            // These four fields follow directly after the serial numbers, for
                            // example fields 3 to 6 when there are 2. The dilution read here
                            // replaces the one taken from field 15.
                            sampleRec.m_dDilution = double.Parse(strHeadFields[byNDataAtRecord + 1], nfi);
                            sampleRec.m_nTemperature_C = int.Parse(strHeadFields[byNDataAtRecord + 2]);
                            sampleRec.m_nHeight_m = int.Parse(strHeadFields[byNDataAtRecord + 3]);
                            sampleRec.m_nBarPres_hPa = int.Parse(strHeadFields[byNDataAtRecord + 4]);
                        }

                        lstSampleRecs.Add(sampleRec);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// Reads one head record from a single comma line: field 0 is the serial number, field 1
        /// the sample name (returned through strSampleName) and field 6 the value count, with
        /// values from field 7 on. So 3 values occupy fields 7 to 9.
        /// </summary>
        public bool DEVExtractHeadRecord(ref CHeadRecord headRecord, ref string strSampleName, string strAnswer)
        {
            String strFieldsAll = "";
            int nValues = 0;
            String[] strFields;

            // Clear data at first.
            headRecord.Reset();

            if (m_prot.ExtractAnswerFrame(ref strFieldsAll, strAnswer))
            {
                try
                {
                    strFields = strFieldsAll.Split(',');

                    headRecord.m_strSerNo = strFields[0];

                    strSampleName = strFields[1];

                    nValues = int.Parse(strFields[6]);

                    // A negative count makes setting Capacity throw, which ends in false.
                    headRecord.m_ldMValsRaw.Capacity = nValues;

                    for (int j = 0; j < nValues; j++)
                    {
                        // Parsed with the invariant culture, as the sample list is.
                        headRecord.m_ldMValsRaw.Add(double.Parse(strFields[j + 7], CultureInfo.InvariantCulture));
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads a count in field 0 followed by pairs of elapsed seconds and raw value. Snapshot j
        /// uses fields 2j+1 and 2j+2, so the first pair is fields 1 and 2.
        /// </summary>
        public bool DEVExtractSnapshots(ref CListMVals lmvSnapshots, string strAnswer)
        {
            String strFieldsAll = "";
            CMeasVal mv = null;
            int nValues = 0;
            String[] strFields;

            // Clear data at first.
            lmvSnapshots.Clear();

            if (m_prot.ExtractAnswerFrame(ref strFieldsAll, strAnswer))
            {
                try
                {
                    strFields = strFieldsAll.Split(',');

                    nValues = int.Parse(strFields[0]);

                    lmvSnapshots.Capacity = nValues;

                    for (int j = 0; j < nValues; j++)
                    {
                        mv = new CMeasVal();

                        mv.m_nTimeElapsed_s = int.Parse(strFields[j * 2 + 1]);

                        mv.m_dValueRaw = double.Parse(strFields[j * 2 + 2], CultureInfo.InvariantCulture);

                        lmvSnapshots.Add(mv);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }



        // Utility functions shared by the devices
        private bool ExtractDateTime(ref DateTime dtExtracted, string strDateTime)
        {

            // Accepts exactly 12 characters, two digits each for year, month, day, hour, minute
            // and second, and adds 2000 to the year. The output is reset first, so a rejected
            // string leaves DateTime's default value.
            dtExtracted = new DateTime();

            if (strDateTime.Length != 12)
            {
                return false;
            }
            int nYear, nMonth, nDay, nHour, nMinute, nSecond;

            try
            {
                nYear = Int32.Parse(strDateTime.Substring(0, 2)) + 2000;
                nMonth = Int32.Parse(strDateTime.Substring(2, 2));
                nDay = Int32.Parse(strDateTime.Substring(4, 2));
                nHour = Int32.Parse(strDateTime.Substring(6, 2));
                nMinute = Int32.Parse(strDateTime.Substring(8, 2));
                nSecond = Int32.Parse(strDateTime.Substring(10, 2));
            }
            catch (Exception)
            {
                return false;
            }

            // This runs outside the try, so out-of-range parts such as month 13 make the
            // constructor throw ArgumentOutOfRangeException to the caller. In DEVExtractSampleList
            // that exception reaches the catch and returns false.
            dtExtracted = new DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond);

            return true;
        }

    }
}
