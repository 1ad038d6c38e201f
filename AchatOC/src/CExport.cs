/*
 * Turns a sample record into semicolon-separated text: a header block of labelled settings
 * followed by a table of measured values per head. SampleRec2CSV builds the header string and the
 * table separately and joins them in that order. Most header rows have the shape
 * label;value;;label;value; so the two label/value pairs line up in fixed columns. The routine
 * byte decides which rows carry real data and which are placeholders. The table has one column per
 * head record. Its rows come from each head's calculated values, and for the Temperature routine
 * snapshot rows are appended at the end.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using VallaTor;
using ZendaRio;

namespace AchatOC
{
    class CExport
    {
        /// <summary>
        /// Always returns true. On return, strFileStream holds the whole text, so the result string
        /// is the useful output.
        /// </summary>
        public bool SampleRec2CSV(ref string strFileStream, CSampleRec sampleRec)
        {
            string strFileStreamHeader = "";
            StringBuilder sbFileStreamMeasData = new StringBuilder();
            strFileStream = "";
            ComposeFileStreamHeader(ref strFileStreamHeader, sampleRec);
            ComposeFileStreamMeasData(ref sbFileStreamMeasData, sampleRec);
            strFileStream = strFileStreamHeader + sbFileStreamMeasData.ToString();
            return true;
        }

        /// <summary>
        /// Builds the header block in a fixed row order. Rows that do not apply to the sample's
        /// routine are written as five empty cells, so the header keeps the same number of lines
        /// whatever the routine.
        /// </summary>
        private bool ComposeFileStreamHeader(ref string strFileStream, CSampleRec sampleRec)
        {
            string strString = "";
            string strString2 = "";
            int nMValNumCurrent = 0;
            // The first line carries a fixed product label, the running assembly's version, the
            // raw routine byte and the duration in minutes, then a blank line.
            strFileStream = "QUALAREL ACHAT OC" + ";" +
                            "Version" + ";" +
                            Assembly.GetExecutingAssembly().GetName().Version.ToString() + ";" +
                            sampleRec.m_byRoutine.ToString() + ";" +
                            sampleRec.m_nDuration_min.ToString() + ";" +
                            Environment.NewLine +
                            Environment.NewLine;
            Program.g_format.FormatSampleName(ref strString, sampleRec.m_strName);
            strFileStream += "SampleName" + ";" +
                             strString + ";" +
                             ";" +
                             "CurDate" + ";" +
                             sampleRec.m_dtCurrent.ToShortDateString() + ";" +
                             Environment.NewLine;
            // D3 pads the ID to three digits, so ID 7 is written as 007.
            strString = string.Format("{0:D3}", sampleRec.m_sID);
            strString2 = "No";
            if (sampleRec.m_bReady)
            {
                strString2 = "Yes";
            }
            strFileStream += "ID" + ";" +
                             strString + ";" +
                             ";" +
                             "Ready" + ";" +
                             strString2 + ";" +
                             Environment.NewLine;
            Program.g_format.FormatType(ref strString, sampleRec.m_bCalTest, sampleRec.m_byRoutine, sampleRec.m_nDuration_min);
            // Temperature samples show the pressure unit label with an empty value in place of the
            // measurement range.
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
            {
                strFileStream += "Type" + ";" +
                                 strString + ";" +
                                 ";" +
                                 "hPa (mbar)" + ";" +
                                 ";" +
                                 Environment.NewLine;
            }
            else
            {
                strFileStream += "Type" + ";" +
                                 strString + ";" +
                                 ";" +
                                 "MeasRange_mgl" + ";" +
                                 sampleRec.m_nMeasRange_mgl.ToString() + ";" +
                                 Environment.NewLine;
            }
            strFileStream += "StartDate" + ";" +
                             sampleRec.m_dtStart.ToShortDateString() + ";" +
                             ";" +
                             "StartTime" + ";" +
                             sampleRec.m_dtStart.ToShortTimeString() + ";" +
                             Environment.NewLine;
            strFileStream += "StopDate" + ";" +
                             sampleRec.m_dtStop.ToShortDateString() + ";" +
                             ";" +
                             "HeadNum" + ";" +
                             sampleRec.m_lHeadRecords.Count.ToString() + ";" +
                             Environment.NewLine;
            strString = "No";
            if (sampleRec.m_bGLP)
            {
                strString = "Yes";
            }
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
            {
                strFileStream += "GLP" + ";" +
                                 strString + ";" +
                                 ";" +
                                 ";" +
                                 ";" +
                                 Environment.NewLine;
            }
            else
            {
                strString2 = "No";
                if (sampleRec.m_bAutoTemp)
                {
                    strString2 = "Yes";
                }
                strFileStream += "GLP" + ";" +
                                 strString + ";" +
                                 ";" +
                                 "AutoTemp" + ";" +
                                 strString2 + ";" +
                                 Environment.NewLine;
            }
            // For Temperature samples the bottle and fill volumes are left out and only a
            // placeholder row is written.
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
            {
                strFileStream += ";" +
                                 ";" +
                                 ";" +
                                 ";" +
                                 ";" +
                                 Environment.NewLine;
            }
            else
            {
                strFileStream += "BottleVol_ml" + ";" +
                                 sampleRec.m_dVolBottle_ml.ToString() + ";" +
                                 ";" +
                                 "SampleVol_ml" + ";" +
                                 sampleRec.m_dVolFill_ml.ToString() + ";" +
                                 Environment.NewLine;
            }
            strString = "";
            // MeasNumCurrent is one less than GetMValNumActual and is clamped at 0. For example, 5
            // values give 4 and 0 values give 0. With no head records the cell stays empty.
            if (sampleRec.m_lHeadRecords.Count > 0)
            {
                nMValNumCurrent = sampleRec.GetMValNumActual() - 1;
                if (nMValNumCurrent < 0)
                {
                    nMValNumCurrent = 0;
                }
                strString = nMValNumCurrent.ToString();
            }
            strFileStream += "MeasNumDesired" + ";" +
                             sampleRec.m_nMeasNumDesired.ToString() + ";" +
                             ";" +
                             "MeasNumCurrent" + ";" +
                             strString + ";" +
                             Environment.NewLine;
            // Dilution, temperature, height and barometric pressure apply only to the
            // BSBiStirrTemp routine; any other routine gets two placeholder rows.
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.BSBiStirrTemp)
            {
                strFileStream += "Dilution_1Plus" + ";" +
                                 sampleRec.m_dDilution.ToString() + ";" +
                                 ";" +
                                 "Temperature_C" + ";" +
                                 sampleRec.m_nTemperature_C.ToString() + ";" +
                                 Environment.NewLine;
            }
            else
            {
                strFileStream += ";" +
                                 ";" +
                                 ";" +
                                 ";" +
                                 ";" +
                                 Environment.NewLine;
            }
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.BSBiStirrTemp)
            {
                strFileStream += "Height_m" + ";" +
                                 sampleRec.m_nHeight_m.ToString() + ";" +
                                 ";" +
                                 "BarPressure_hPa" + ";" +
                                 sampleRec.m_nBarPres_hPa.ToString() + ";" +
                                 Environment.NewLine;
            }
            else
            {
                strFileStream += ";" +
                                 ";" +
                                 ";" +
                                 ";" +
                                 ";" +
                                 Environment.NewLine;
            }
            // Two blank lines separate the header block from the measurement table that
            // SampleRec2CSV appends next.
            strFileStream += Environment.NewLine + Environment.NewLine;
            return true;
        }

        /// <summary>
        /// Writes three header rows, then one row per value index, then the optional snapshot rows.
        /// Every row starts with an index cell and a time cell, followed by one cell per head.
        /// </summary>
        private bool ComposeFileStreamMeasData(ref StringBuilder sbFileStream, CSampleRec sampleRec)
        {
            string strRow = "";
            string strFormatOut = "";
            string strMeasVal = "";
            int nMValNumActual = 0;
            sbFileStream = new StringBuilder();
            strRow = ";Head" + ";";
            for (int i = 0; i < sampleRec.m_lHeadRecords.Count; i++)
            {
                strRow += (i + 1).ToString() + ";";
            }
            strRow += Environment.NewLine;
            sbFileStream.Append(strRow);
            strRow = ";SerNo" + ";";
            for (int i = 0; i < sampleRec.m_lHeadRecords.Count; i++)
            {
                strRow += sampleRec.m_lHeadRecords[i].m_strSerNo + ";";
            }
            strRow += Environment.NewLine;
            sbFileStream.Append(strRow);
            strRow = "No" + ";";
            // A time factor of exactly 60 labels the time column in seconds; any other value
            // labels it in minutes.
            if (sampleRec.m_nTimeFactor == 60)
            {
                strRow += "Time [s]" + ";";
            }
            else
            {
                strRow += "Time [min]";
                strRow += ";";
            }
            for (int i = 0; i < sampleRec.m_lHeadRecords.Count; i++)
            {
                if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
                {
                    strRow += "hPa" + ";";
                }
                else
                {
                    strRow += "mg/l" + ";";
                }
            }
            strRow += Environment.NewLine;
            sbFileStream.Append(strRow);
            // Recalculation is run before the count and m_ldMValsCalc are read, so the rows use
            // the values it produces.
            sampleRec.RecalculateMVals();
            nMValNumActual = sampleRec.GetMValNumActual();
            // The number of rows comes from GetMValNumActual. Heads with fewer values are padded
            // with empty cells below.
            for (int i = 0; i < nMValNumActual; i += 1)
            {
                strRow = i.ToString() + ";";
                // The time cell is the row index times m_dInterval. For example, index 3 with an
                // interval of 2.5 gives 7.5.
                strRow += (i * sampleRec.m_dInterval).ToString() + ";";
                foreach (CHeadRecord hr in sampleRec.m_lHeadRecords)
                {
                    // A head with fewer values than the row index gets an empty cell, so later
                    // heads on that row stay under their own column.
                    if (hr.m_ldMValsCalc.Count > i)
                    {
                        // Formatting uses the current culture, so the decimal separator follows
                        // the machine's settings.
                        strFormatOut = "{0:F0}";
                        if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
                        {
                            strMeasVal = string.Format(strFormatOut, hr.m_ldMValsCalc[i]);
                        }
                        else
                        {
                            // Negative values in non-Temperature routines are written as the text
                            // UFL instead of a number.
                            if (hr.m_ldMValsCalc[i] < 0.0)
                            {
                                strMeasVal = "UFL";
                            }
                            else
                            {
                                // Values below 99.95 get one decimal; larger ones get none. So
                                // 12.34 gives 12.3, while 99.95 gives 100 rather than 100.0.
                                if (hr.m_ldMValsCalc[i] < 99.95)
                                {
                                    strFormatOut = "{0:F1}";
                                }
                                strMeasVal = string.Format(strFormatOut, hr.m_ldMValsCalc[i]);
                            }
                        }
                        strRow += strMeasVal + ";";
                    }
                    else
                    {
                        strRow += ";";
                    }
                }
                strRow += Environment.NewLine;
                sbFileStream.Append(strRow);
            }
            // Snapshot rows are written only for the Temperature routine and only when snapshots
            // exist. They are labelled M1, M2 and so on after the numbered rows.
            if ((sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature) && (sampleRec.m_lmvSnapshots.Count > 0))
            {
                strFormatOut = "{0:F0}";
                int nSnapshot = 1;
                foreach (CMeasVal mv in sampleRec.m_lmvSnapshots)
                {
                    strRow = "M" + nSnapshot.ToString() + ";";
                    // This follows the same time factor rule as the column label: with 60 the
                    // elapsed seconds are written as they are, otherwise they are divided by 60.
                    if (sampleRec.m_nTimeFactor == 60)
                    {
                        strRow += mv.m_nTimeElapsed_s.ToString() + ";";
                    }
                    else
                    {
                        strRow += (mv.m_nTimeElapsed_s / 60).ToString() + ";";
                    }
                    // Snapshots have a single value cell, written with no decimals like the other
                    // Temperature values.
                    strRow += String.Format(strFormatOut, mv.m_dValueCalc) + ";";
                    nSnapshot += 1;
                    strRow += Environment.NewLine;
                    sbFileStream.Append(strRow);
                }
            }
            return true;
        }

    }
}
