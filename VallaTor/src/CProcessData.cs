/*
 * Holds the data of a measurement program: a single timed reading, the per-head lists of raw and
 * calculated values, one sample's settings with its heads and snapshots, and an outgoing message
 * with its error marker and delimiter. Every class follows the same pattern: the default
 * constructor calls Reset, a copy constructor copies each field, operator == compares the fields,
 * Equals delegates to ==, and Reset restores defaults and returns true. Recalculation starts at
 * CSampleRec.RecalculateMVals. It picks a temperature and hands the sample's volumes and dilution
 * to each CHeadRecord.RecalculateMVals. For the Temperature routine it then rebases the snapshots.
 */
using System;
using System.Collections.Generic;


using ZendaRio;

namespace VallaTor
{
    // -------------------------------------------------------------
    // MeasVal: Container class to store measured data
    // -------------------------------------------------------------
    public class CMeasVal
    {
        /// <summary>
        ///  Elapsed Time of the measurement in seconds
        /// </summary>
        public int m_nTimeElapsed_s;

        ///<summary> Raw measured value in mg/l</summary>
        public double m_dValueRaw;

        /// <summary> calculated (normalized) result value in mg/l
        /// </summary>
        public double m_dValueCalc;

        // ------------------------------
        // class constructor and operators
        // ------------------------------

        public CMeasVal()
        {
            // Reset sets time, raw value and calculated value to zero, so a new instance starts
            // with all three at zero.
            Reset();
        }

        /// <summary>
        /// Copies the three value fields one by one; rhs is dereferenced directly, so a null
        /// argument throws NullReferenceException.
        /// </summary>
        public CMeasVal(CMeasVal rhs)
        {
            m_nTimeElapsed_s = rhs.m_nTimeElapsed_s;
            m_dValueRaw = rhs.m_dValueRaw;
            m_dValueCalc = rhs.m_dValueCalc;
        }

        /// <summary>
        /// All three fields must match exactly; the doubles are compared with == and no tolerance,
        /// so values that differ only by rounding count as unequal. A null operand is dereferenced
        /// and throws.
        /// </summary>
        public static bool operator ==(CMeasVal x, CMeasVal y)
        {
            bool bRet = false;
            if ((x.m_nTimeElapsed_s == y.m_nTimeElapsed_s) &&
                 (x.m_dValueRaw == y.m_dValueRaw) &&
                 (x.m_dValueCalc == y.m_dValueCalc))
            {
                bRet = true;
            }
            return bRet;
        }

        public static bool operator !=(CMeasVal x, CMeasVal y)
        {
            return !(x == y);
        }


        /// <summary>
        /// The exact runtime type must match, so an instance of a derived class never equals a
        /// CMeasVal. After that check the cast cannot fail, and the instance created in the first
        /// line is simply replaced.
        /// </summary>
        public override bool Equals(object obj)
        {
            CMeasVal test = new CMeasVal();
            try
            {
                if (obj == null || GetType() != obj.GetType())
                {
                    return false;
                }
                else
                {
                    test = (CMeasVal)obj;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return (this == test);
        }

        public override int GetHashCode()
        {
            // Only the elapsed time feeds the hash. Instances that are equal under == share that
            // time, so the hash stays consistent with Equals.
            return m_nTimeElapsed_s;
        }

        public bool Reset()
        {
            m_nTimeElapsed_s = 0;
            m_dValueRaw = 0;
            m_dValueCalc = 0;
            return true;
        }



    }

    // ---------------------------------------------------------
    // Data Container class to store results for one head
    // measurements can be raw or processed (USA algorithm or NLO) factors
    // ---------------------------------------------------------
    public class CHeadRecord
    {
        /// <summary> (human readable) serial number of this particular head
        /// </summary>
        public string m_strSerNo = "";

        /// <summary> List of raw measured values (mg/l) of successive measurements
        /// </summary>
        public CListDouble m_ldMValsRaw;

        /// <summary> USA algorithm enabled (active/not active)
        /// </summary>
        public bool m_bRecalcPossible = true;

        /// <summary> List of calculated, processed (normalized) measurement values
        /// </summary>
        public CListDouble m_ldMValsCalc;


        // ------------------------------
        // class constructor and operators
        // ------------------------------

        public CHeadRecord()
        {
            // Reset gives the record an empty serial number, two new empty lists, and
            // recalculation enabled.
            Reset();
        }

        public CHeadRecord(CHeadRecord rhs)
        {
            m_strSerNo = rhs.m_strSerNo;
            // Builds new CListDouble instances from rhs's lists, so the copy and the source hold
            // distinct list objects.
            m_ldMValsRaw = new CListDouble(rhs.m_ldMValsRaw);
            m_bRecalcPossible = rhs.m_bRecalcPossible;
            m_ldMValsCalc = new CListDouble(rhs.m_ldMValsCalc);
        }

        public static bool operator ==(CHeadRecord x, CHeadRecord y)
        {
            bool bRet = false;
            // The serial number is compared by string value; the two lists are compared with
            // CListDouble's own == operator.
            if ((x.m_strSerNo == y.m_strSerNo) &&
                 (x.m_ldMValsRaw == y.m_ldMValsRaw) &&
                 (x.m_bRecalcPossible == y.m_bRecalcPossible) &&
                 (x.m_ldMValsCalc == y.m_ldMValsCalc))
            {
                bRet = true;
            }

            return bRet;
        }

        public static bool operator !=(CHeadRecord x, CHeadRecord y)
        {
            return !(x == y);
        }


        public override bool Equals(object obj)
        {
            CHeadRecord test = new CHeadRecord();
            try
            {
                if (obj == null || GetType() != obj.GetType())
                {
                    return false;
                }
                else
                {
                    test = (CHeadRecord)obj;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return (this == test);
        }

        /// <summary>
        /// Hashing on the raw count means the hash changes whenever a raw value is added. A record
        /// should not be changed while it sits in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            // typical number of calculated values
            return m_ldMValsRaw.Count;
        }

        public bool Reset()
        {
            m_strSerNo = "";

            m_ldMValsRaw = new CListDouble();
            // Recalculation defaults to enabled; clearing m_bRecalcPossible makes RecalculateMVals
            // leave the calculated list untouched.
            m_bRecalcPossible = true;
            m_ldMValsCalc = new CListDouble();

            return true;
        }

        /// <summary>
        /// Uses the routine type to recalculate the calculated
        /// measured values list from the raw values.
        /// </summary>
        public bool RecalculateMVals(byte byRoutine, double dTemperature_C, double dVolBottle_ml, double dVolFill_ml, double dDilution)
        {
            // mb is only used in the BSB branch to obtain the scaling factor.
            CMathBOD mb = new CMathBOD();
            double dMZero = 0;  // zero (aka base) measurement
            double dOldtoNewFactor = 0; // in case of BSB, ist the normalization factor
                                        // anyhow, we recalculate from "zero" to all others

            if (m_bRecalcPossible)
            {
                // Reached only when m_bRecalcPossible is set. Clearing first makes each call
                // rebuild the calculated list from scratch instead of appending to earlier
                // results.
                m_ldMValsCalc.Clear();

                // With an empty raw list the calculated list stays empty after the Clear above.
                if (m_ldMValsRaw.Count > 0)
                {
                    // The first raw value is the reference point for every later value, so the
                    // first calculated entry is always zero.
                    dMZero = m_ldMValsRaw[0];

                    // For the three BSB routines, each result is the drop from the first raw value
                    // times the factor from CalculateBSB, which is called with 1.0 as its second
                    // argument. Example: raw [10, 8, 7] with factor 2 gives [0, 4, 6].
                    if ((byRoutine == (byte)CGlobal.ERoutType.BSBiButch) ||
                        (byRoutine == (byte)CGlobal.ERoutType.BSBiStirr) ||
                        (byRoutine == (byte)CGlobal.ERoutType.BSBiStirrTemp))
                    {
                        dOldtoNewFactor = mb.CalculateBSB(dTemperature_C, 1.0, dVolBottle_ml, dVolFill_ml, dDilution);

                        foreach (Double d in m_ldMValsRaw)
                        {
                            m_ldMValsCalc.Add((dMZero - d) * dOldtoNewFactor);
                        }

                    }
                    else
                    {
                        // The other routines use only the unscaled difference raw[i] minus raw[0],
                        // with the sign opposite to the BSB branch. Example: raw [10, 8, 7] gives
                        // [0, -2, -3].
                        foreach (Double d in m_ldMValsRaw)
                        {

                            m_ldMValsCalc.Add(d - dMZero);
                        }

                    }

                }
            }

            // Returns true on every path, including when recalculation is disabled or there are no
            // raw values.
            return true;
        }



    }



    // ---------------------------------------------------------
    // CSampleRec: A sample in the sense of "samples admin architecture"
    // holding the data of the (measurement routine related) current sample
    // during measurement as well as measurement results
    // ---------------------------------------------------------
    public class CSampleRec
    {
        /// <summary> User specified name
        /// </summary>
        public string m_strName  = "";

        /// <summary> Is this a calibration/validation test sample/measurment?
        /// </summary>
        public bool m_bCalTest;

        /// <summary> Is this a GLP measurment ("Report results of "other" measurement routine as measured values instead of BOD)
        /// </summary>
        public bool m_bGLP;

        /// <summary> One byte short identifier for the measuring routine...
        /// </summary>
        public byte m_byRoutine;

        /// <summary>
        /// Used by GetHashCode as the hash value.
        /// </summary>
        public short m_sID;
        public System.DateTime m_dtStart;
        public System.DateTime m_dtStop;


        public bool m_bReady;


        /// <summary>
        /// Measuring range of the current measurement in mg/l, can be 
        /// DEFAULT for automatic setting
        /// </summary>
        public int m_nMeasRange_mgl;

        /// <summary>
        /// In case of a finite (as of here: N < 200) number of measurement,
        /// specifies the number of measurements
        /// </summary>
        public int m_nMeasNumDesired;


        public int m_nDuration_min;

        public double m_dInterval;

        /// <summary> Enumerator for the intervals unit - 0 = second, 1 = minute, 2 = hour
        /// </summary>
        public int m_nTimeFactor;

        /// <summary>
        /// These two volumes and m_dDilution are passed unchanged to every head's recalculation.
        /// </summary>
        public double m_dVolBottle_ml;
        public double m_dVolFill_ml;
        public double m_dDilution;


        public bool m_bAutoTemp;
        /// <summary>
        /// Used as the calculation temperature only when the routine is BSBiStirrTemp; the other
        /// routines use 20 °C.
        /// </summary>
        public int m_nTemperature_C;
        public int m_nHeight_m;
        public int m_nBarPres_hPa;

        /// <summary> current time of the current measurement
        /// </summary>
        public DateTime m_dtCurrent;

        #region record for each head
        /// <summary> List (aka array) of individual head measurement data for all measuring heads
        /// </summary>
        public CListHeadRecords m_lHeadRecords;
        #endregion

        #region snaphots
        /// <summary> List of snap shots (aka raw measured values)
        /// </summary>
        public CListMVals m_lmvSnapshots;
        #endregion


        #region constructor, destructor etc...
        public CSampleRec()
        {
            // Reset sets the routine to BSBiButch rather than to zero, clears every other value,
            // and creates empty head and snapshot lists.
            Reset();
        }

        public CSampleRec(CSampleRec rhs)
        {
            m_bCalTest = rhs.m_bCalTest;

            m_byRoutine = rhs.m_byRoutine;
            m_sID = rhs.m_sID;
            m_strName = rhs.m_strName;
            // new DateTime(Ticks) keeps the instant but not the source's DateTimeKind; the copy's
            // Kind is Unspecified. DateTime == compares ticks only, so the copy still equals the
            // source.
            m_dtStart = new DateTime(rhs.m_dtStart.Ticks);
            m_dtStop = new DateTime(rhs.m_dtStop.Ticks);
            m_bReady = rhs.m_bReady;
            m_nMeasRange_mgl = rhs.m_nMeasRange_mgl;
            m_nMeasNumDesired = rhs.m_nMeasNumDesired;
            m_nDuration_min = rhs.m_nDuration_min;
            m_dInterval = rhs.m_dInterval;
            m_nTimeFactor = rhs.m_nTimeFactor;
            m_dVolBottle_ml = rhs.m_dVolBottle_ml;
            m_dVolFill_ml = rhs.m_dVolFill_ml;
            m_dDilution = rhs.m_dDilution;
            m_bAutoTemp = rhs.m_bAutoTemp;
            m_bGLP = rhs.m_bGLP;
            m_nTemperature_C = rhs.m_nTemperature_C;
            m_nHeight_m = rhs.m_nHeight_m;
            m_nBarPres_hPa = rhs.m_nBarPres_hPa;
            m_dtCurrent = new DateTime(rhs.m_dtCurrent.Ticks);

            // The copies are new list objects, so adding heads or snapshots to the copy does not
            // change rhs's lists.
            m_lHeadRecords = new CListHeadRecords(rhs.m_lHeadRecords);
            m_lmvSnapshots = new CListMVals(rhs.m_lmvSnapshots);
        }


        public static bool operator ==(CSampleRec x, CSampleRec y)
        {
            bool bRet = false;
            // Every field takes part, and the two list fields use their list types' == operators.
            // A null operand is dereferenced and throws.
            if ((x.m_bCalTest == y.m_bCalTest) &&
                (x.m_byRoutine == y.m_byRoutine) &&
                (x.m_sID == y.m_sID) &&
                (x.m_strName == y.m_strName) &&
                (x.m_dtStart == y.m_dtStart) &&
                (x.m_dtStop == y.m_dtStop) &&
                (x.m_bReady == y.m_bReady) &&
                (x.m_nMeasRange_mgl == y.m_nMeasRange_mgl) &&
                (x.m_nMeasNumDesired == y.m_nMeasNumDesired) &&
                (x.m_nDuration_min == y.m_nDuration_min) &&
                (x.m_dInterval == y.m_dInterval) &&
                (x.m_nTimeFactor == y.m_nTimeFactor) &&
                (x.m_dVolBottle_ml == y.m_dVolBottle_ml) &&
                (x.m_dVolFill_ml == y.m_dVolFill_ml) &&
                (x.m_dDilution == y.m_dDilution) &&
                (x.m_bAutoTemp == y.m_bAutoTemp) &&
                (x.m_bGLP == y.m_bGLP) &&
                (x.m_nTemperature_C == y.m_nTemperature_C) &&
                (x.m_nHeight_m == y.m_nHeight_m) &&
                (x.m_nBarPres_hPa == y.m_nBarPres_hPa) &&
                (x.m_dtCurrent == y.m_dtCurrent) &&
                (x.m_lHeadRecords == y.m_lHeadRecords) &&
                (x.m_lmvSnapshots == y.m_lmvSnapshots))
            {
                bRet = true;
            }
            return bRet;
        }

        public static bool operator !=(CSampleRec x, CSampleRec y)
        {
            return !(x == y);
        }


        /// <summary>
        /// Works like the other Equals overrides: the runtime type must match exactly, then the
        /// comparison is done by operator ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            CSampleRec test = new CSampleRec();
            try
            {
                if (obj == null || GetType() != obj.GetType())
                {
                    return false;
                }
                else
                {
                    test = (CSampleRec)obj;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return (this == test);
        }

        public override int GetHashCode()
        {
            // The short ID is widened to int. Equal samples have equal IDs, so the hash agrees
            // with Equals.
            return m_sID;
        }

        public bool Reset()
        {
            m_bCalTest = false;

            m_byRoutine = (byte)CGlobal.ERoutType.BSBiButch;
            m_sID = 0;
            m_strName = "";
            m_dtStart = new DateTime();
            m_dtStop = new DateTime();
            m_bReady = false;
            m_nMeasRange_mgl = 0;
            m_nMeasNumDesired = 0;
            m_nDuration_min = 0;
            m_dInterval = 0;
            m_nTimeFactor = 0;
            m_dVolBottle_ml = 0;
            m_dVolFill_ml = 0;
            m_dDilution = 0;
            m_bAutoTemp = false;
            m_bGLP = false;
            m_nTemperature_C = 0;
            m_nHeight_m = 0;
            m_nBarPres_hPa = 0;
            m_dtCurrent = new DateTime();

            m_lHeadRecords = new CListHeadRecords();
            m_lmvSnapshots = new CListMVals();

            return true;
        }

        #endregion

        #region functions...
        /// <summary>
        /// Returns the largest list count over all heads, looking at both raw and calculated lists,
        /// because the calculated list can be shorter than the raw one when recalculation was
        /// skipped. Example: head A has 5 raw and 0 calculated values, head B has 3 and 3, so the
        /// result is 5. With no heads the result is 0.
        /// </summary>
        public int GetMValNumActual()
        {
            int nRet = 0;

            foreach (CHeadRecord hr in m_lHeadRecords)
            {
                // depending on whether recalculation was performed or not...
                if (hr.m_ldMValsRaw.Count > nRet)
                {
                    nRet = hr.m_ldMValsRaw.Count;
                }
                if (hr.m_ldMValsCalc.Count > nRet)
                {
                    nRet = hr.m_ldMValsCalc.Count;
                }
            }

            return nRet;
        }

        public bool RecalculateMVals()
        {
            // The default of 20 °C is replaced by the sample's integer temperature only for
            // BSBiStirrTemp.
            double dTemperature_C = 20;
            double dMZero = 0;  // zero (aka base) measurement

            if (m_byRoutine == (byte)CGlobal.ERoutType.BSBiStirrTemp)
            {
                dTemperature_C = m_nTemperature_C;
            }

            // Each head receives the same routine and parameters; a head with recalculation
            // disabled keeps its calculated values.
            foreach (CHeadRecord hr in m_lHeadRecords)
            {
                hr.RecalculateMVals(m_byRoutine, dTemperature_C, m_dVolBottle_ml, m_dVolFill_ml, m_dDilution);
            }

            // For the Temperature routine the snapshots are rebased as well. This happens only
            // with exactly one head that allows recalculation, a non-empty snapshot list, and at
            // least one raw value in that head.
            if (m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
            {
                // snapshots are considered raw
                if ((m_lmvSnapshots.Count > 0) &&
                    (m_lHeadRecords.Count == 1) &&
                    (m_lHeadRecords[0].m_bRecalcPossible))
                {
                    if (m_lHeadRecords[0].m_ldMValsRaw.Count > 0)
                    {
                        // The head's first raw value is the zero point for the snapshots, matching
                        // the offset used for that head's own list.
                        dMZero = m_lHeadRecords[0].m_ldMValsRaw[0];

                        foreach (CMeasVal mv in m_lmvSnapshots)
                        {
                            // CMeasVal is a class, so each snapshot in the list is updated in
                            // place. Example: zero 21.5 and snapshot raw 23.0 give a calculated
                            // value of 1.5.
                            mv.m_dValueCalc = mv.m_dValueRaw - dMZero;
                        }

                    }

                }
            }

            // Always returns true; the heads' return values are ignored.
            return true;
        }

        #endregion
    }

    // ---------------------------------------------------------
    // CSendMsg: Container class for messages to be sent
    // incl. some special treatment depending on actual device (sensor) setting
    // ---------------------------------------------------------
    public class CSendMsg
    {
        public string m_strMsg = "";
        public string m_strMarkerErr = "";
        public string m_strDelimiter = "";
        /// <summary>
        /// Defaults to true in both the initializer and Reset.
        /// </summary>
        public bool m_bControlCheckSumReceive = true;

        // ------------------------------
        // class constructor and operators
        // ------------------------------

        public CSendMsg()
        {
            Reset();
        }

        public CSendMsg(string strMarkerErr, string strDelimiter)
        {
            // Reset runs first so the message is empty and the checksum flag is true, then the
            // given marker and delimiter are stored.
            Reset();
            m_strMarkerErr = strMarkerErr;
            m_strDelimiter = strDelimiter;
        }

        public CSendMsg(CSendMsg rhs)
        {
            // All four fields are strings or bools, so the copy shares no mutable state with rhs.
            m_strMsg = rhs.m_strMsg;
            m_strMarkerErr = rhs.m_strMarkerErr;
            m_strDelimiter = rhs.m_strDelimiter;
            m_bControlCheckSumReceive = rhs.m_bControlCheckSumReceive;
        }

        public static bool operator ==(CSendMsg x, CSendMsg y)
        {
            bool bRet = false;
            // All four fields must match: the strings by value and the flag exactly. A null
            // operand is dereferenced and throws.
            if ((x.m_strMsg == y.m_strMsg) &&
                 (x.m_strMarkerErr == y.m_strMarkerErr) &&
                 (x.m_strDelimiter == y.m_strDelimiter) &&
                 (x.m_bControlCheckSumReceive == y.m_bControlCheckSumReceive))
            {
                bRet = true;
            }
            return bRet;
        }

        public static bool operator !=(CSendMsg x, CSendMsg y)
        {
            return !(x == y);
        }


        /// <summary>
        /// Same pattern as the other classes: the runtime type must match exactly, then the result
        /// comes from operator ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            CSendMsg test = new CSendMsg();
            try
            {
                if (obj == null || GetType() != obj.GetType())
                {
                    return false;
                }
                else
                {
                    test = (CSendMsg)obj;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return (this == test);
        }

        public override int GetHashCode()
        {
            // A constant hash puts every instance in the same hash bucket. It stays consistent
            // with Equals, but hashed lookups degrade to linear comparison.
            return 0;
        }

        /// <summary>
        /// Clears the message, marker and delimiter and re-enables the checksum flag; always
        /// returns true.
        /// </summary>
        public bool Reset()
        {
            m_strMsg = "";
            m_strMarkerErr = "";
            m_strDelimiter = "";
            m_bControlCheckSumReceive = true;

            return true;
        }


    }

}
