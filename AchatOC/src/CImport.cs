/*
 * Parses a newline-separated text record into the sample record passed by reference. Header values
 * are read from fixed line positions. A tab-separated line of serial numbers then adds one head
 * record per registered head, and snapshot rows append one value to each head. For the Temperature
 * routine, further rows become timed measurement values. A running offset shifts the later line
 * indices, and any parse or index error ends the import with false, while fields already assigned
 * keep their new values.
 */
using System;

using System.Windows.Forms;
using System.Data.OleDb;
using System.Globalization;

using System.Resources;

using VallaTor;
using ZendaRio;

namespace AchatOC
{
    class CImport
    {
        /// <summary>
        /// Returns false when the first slash-separated part lacks the marker text or when anything
        /// throws; otherwise returns true. The first line is split on '/' into marker, routine and
        /// duration.
        /// </summary>
        public bool OXT2SampleRec(ref CSampleRec sampleRec, string strFileStream)
        {
            NumberFormatInfo FormatInfo = CultureInfo.InvariantCulture.NumberFormat;
            int nOffset = 0;
            int nNoOfHeadsRegistered = 0;
            int nSnapshots = 0;
            int i;
            int j;

            CHeadRecord headRecord = null;
            CMeasVal measVal = null;

            try
            {
                // CRLF input leaves a trailing '\r' on each line, which the numeric parses accept
                // as trailing white space. The name line is trimmed explicitly instead.
                string[] strLines = strFileStream.Split('\n');
                string[] strInstrument = strLines[0].Split('/');
                 // The fourth space-separated token of the text before the first '/' is compared
                 // at each offset step. With fewer tokens the comparison throws and the import
                 // returns false.
                 string[] strHeadAdapter = strInstrument[0].Split(' ');

                // Dates are read as day.month.year, and only the date part is used here.
                string[] strDateStart = strLines[4].Split('.');
                string[] strDateStop = strLines[5].Split('.');

                if (!strInstrument[0].Contains("QUALAREL ACHAT OC"))
                {
                    return false;
                }

                sampleRec.m_byRoutine = byte.Parse(strInstrument[1]);
                sampleRec.m_nDuration_min = int.Parse(strInstrument[2]);
                Program.g_format.ExtractSampleName(ref sampleRec.m_strName, strLines[1].TrimEnd('\r'));
                sampleRec.m_sID = Int16.Parse(strLines[2]);

                sampleRec.m_bCalTest = false;
                if (strLines[3].Contains("CAL"))
                {
                    sampleRec.m_bCalTest = true;
                }

                // Only the date is set here. Hours and minutes are added later from the start-time
                // line.
                sampleRec.m_dtStart = new System.DateTime(Int32.Parse(strDateStart[2]),
                        Int32.Parse(strDateStart[1]), Int32.Parse(strDateStart[0]));
                sampleRec.m_dtStop = new System.DateTime(Int32.Parse(strDateStop[2]),
                        Int32.Parse(strDateStop[1]), Int32.Parse(strDateStop[0]));

                sampleRec.m_bGLP = false;
                // "ein" or "on" anywhere in the line counts as enabled, but not the "ein" of
                // "nein", and any line containing "on" matches.
                if ((strLines[6].Contains("ein") && !strLines[6].Contains("nein")) || strLines[6].Contains("on"))
                {
                    sampleRec.m_bGLP = true;
                }

                // The Temperature routine has no bottle-volume value at this position, so the
                // field keeps whatever it held.
                if (sampleRec.m_byRoutine != (byte)CGlobal.ERoutType.Temperature)
                {
                    sampleRec.m_dVolBottle_ml = double.Parse(strLines[7], FormatInfo);
                }

                sampleRec.m_nMeasNumDesired = int.Parse(strLines[8]);
                // With zero or negative desired measurements, the time factor and interval keep
                // their previous values, which later also decides how Temperature row times are
                // scaled.
                if (sampleRec.m_nMeasNumDesired > 0)
                {
                    sampleRec.m_nTimeFactor = 1;
                    // Example: a duration of 1440 keeps factor 1, while 1380 gives 60.
                    if (sampleRec.m_nDuration_min < 1381)
                    {
                        sampleRec.m_nTimeFactor = 60;
                    }
                    // The division keeps the fraction. Example: with a duration of 1000 and 7
                    // desired measurements, the time factor is 60 and the interval is 60000 / 7 =
                    // 8571.43.
                    sampleRec.m_dInterval = (double)sampleRec.m_nTimeFactor * sampleRec.m_nDuration_min / sampleRec.m_nMeasNumDesired;
                }

                if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.BSBiStirrTemp)
                {
                    sampleRec.m_dDilution = double.Parse(strLines[9], FormatInfo);
                    sampleRec.m_nHeight_m = Int32.Parse(strLines[10]);
                    nOffset += 2;
                }

                if (strHeadAdapter[3] == "1.00")
                {
                    nOffset += 1;
                }

                string[] strSet = strLines[9 + nOffset].Split('.');
                sampleRec.m_dtCurrent = new System.DateTime(Int32.Parse(strSet[2]),
                        Int32.Parse(strSet[1]), Int32.Parse(strSet[0]));

                sampleRec.m_bReady = false;
                if (strLines[10 + nOffset].Contains("ja") || strLines[10 + nOffset].Contains("yes"))
                {
                    sampleRec.m_bReady = true;
                }

                if (sampleRec.m_byRoutine != (byte)CGlobal.ERoutType.Temperature)
                {
                    sampleRec.m_nMeasRange_mgl = Int32.Parse(strLines[11 + nOffset]);
                }

                // Example: "08:30" adds 8 hours and 30 minutes to the start date.
                string[] strTimeStart = strLines[12 + nOffset].Split(':');
                sampleRec.m_dtStart = sampleRec.m_dtStart.AddHours(double.Parse(strTimeStart[0], FormatInfo));
                sampleRec.m_dtStart = sampleRec.m_dtStart.AddMinutes(double.Parse(strTimeStart[1], FormatInfo));

                nNoOfHeadsRegistered = int.Parse(strLines[13 + nOffset]);

                if (sampleRec.m_byRoutine != (byte)CGlobal.ERoutType.Temperature)
                {
                    sampleRec.m_bAutoTemp = false;
                    if ((strLines[14 + nOffset].Contains("ein") && !strLines[14 + nOffset].Contains("nein")) || strLines[14 + nOffset].Contains("on"))
                    {
                        sampleRec.m_bAutoTemp = true;
                    }
                }

                if (sampleRec.m_byRoutine != (byte)CGlobal.ERoutType.Temperature)
                {
                    sampleRec.m_dVolFill_ml = double.Parse(strLines[15 + nOffset], FormatInfo);
                }

                nSnapshots = int.Parse(strLines[16 + nOffset]);

                if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.BSBiStirrTemp)
                {
                    sampleRec.m_nTemperature_C = Int32.Parse(strLines[17 + nOffset]);
                    sampleRec.m_nBarPres_hPa = Int32.Parse(strLines[18 + nOffset]);
                    nOffset += 2;
                }

                if (strHeadAdapter[3] == "1.00")
                {
                    nOffset += 1;
                }

                // Needs at least as many tab-separated columns as registered heads; fewer columns
                // throw.
                string[] strHead = strLines[17 + nOffset].Split('\t');
                for (i = 0; i < nNoOfHeadsRegistered; i++)
                {
                    headRecord = new CHeadRecord();

                    Program.g_format.ExtractSerNo(ref headRecord.m_strSerNo, strHead[i]);
                    headRecord.m_bRecalcPossible = false;
                    sampleRec.m_lHeadRecords.Add(headRecord);
                }

                if (nSnapshots > 0)
                {
                    // Reads nSnapshots + 1 rows and skips column 0, so head j takes column j + 1.
                    // Example: 3 snapshots read rows 18+offset to 21+offset, and every record
                    // already in the list receives a value.
                    for (i = 0; i < nSnapshots + 1; i++) 
                    {
                        string[] strSnapshot = strLines[18 + nOffset + i].Split('\t');
                        j = 0;
                        foreach (CHeadRecord record in sampleRec.m_lHeadRecords)
                        {
                            record.m_ldMValsCalc.Add(double.Parse(strSnapshot[j + 1], FormatInfo));
                            j++;
                        }
                    }
                }

                if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
                {
                    i = 0;

                    // Steps past the extra row read by the snapshot loop. Example: with 3
                    // snapshots the first row here is 22+offset, right after the last snapshot
                    // row.
                    if (nSnapshots > 0)
                    {
                        nOffset++;
                    }

                    // Routine 3 rows are read until the first empty line, a lone '\r' included. A
                    // file that doesn't end with an empty line runs past the array and lands in the
                    // catch, so the import returns false.
                    while (strLines[18 + nSnapshots + i + nOffset].TrimEnd('\r') != "")
                    {
                        string[] strSnapshot = strLines[18 + nSnapshots + i + nOffset].Split('\t');
                        measVal = new CMeasVal();
                        // With factor 60 the first column is used as is; otherwise it is
                        // multiplied by 60. In both cases the cast truncates, so "2.5" becomes 2
                        // or 150.
                        if (sampleRec.m_nTimeFactor == 60)
                        {
                            measVal.m_nTimeElapsed_s = (int)double.Parse(strSnapshot[0], FormatInfo);
                        }
                        else
                        {
                            measVal.m_nTimeElapsed_s = (int)(double.Parse(strSnapshot[0], FormatInfo) * 60.0);
                        }
                        measVal.m_dValueCalc = double.Parse(strSnapshot[1], FormatInfo);
                        sampleRec.m_lmvSnapshots.Add(measVal);
                        i++;
                    }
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
