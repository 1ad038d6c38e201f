/*
 * Checks CMathBOD.CalculateBSB against a hand-worked formula, then checks how CHeadRecord and
 * CSampleRec rebuild their calculated value lists from raw values. The tests cover routine type,
 * sample temperature, the recalculation flag and snapshots. A last test checks the CLibSafety
 * character checksum.
 */
using QUALARELLibSafety;
using VallaTor;
using Xunit;
using ZendaRio;

namespace AchatOC.Tests
{
    public class RulesTests
    {
        // R / (P * T) * ((vfla - vpro) / vpro + D * T / T0) * (1 + dilution), worked by hand.
        private static double Bsb(double t, double d, double vfla, double vpro, double dil)
        {
            // Converts the Celsius input to Kelvin, which both the R/(P*T) factor and the T/T0
            // ratio use.
            double T = 273.15 + t;
            return 31999.0 / (83.143 * T) * ((vfla - vpro) / vpro + d * T / 273.15) * (1.0 + dil);
        }

        [Fact]
        public void CalculateBSB_UsesFixedCoefficientAtTwentyDegreesAndBunsenElsewhere()
        {
            CMathBOD mb = new CMathBOD();
            // The polynomial in temperature evaluated at 25 degrees: 625, 15625 and 390625 are 25
            // squared, cubed and to the fourth power.
            double bunsen25 = 0.0492 - 0.001407 * 25 + 3.43E-05 * 625 - 5.513E-07 * 15625 + 4.126E-09 * 390625;

            // At 20 degrees the expected value uses the fixed 0.03101 coefficient, not the
            // polynomial.
            Assert.Equal(Bsb(20.0, 0.03101, 510, 250, 0), mb.CalculateBSB(20.0, 1.0, 510, 250, 0), 10);
            // A dilution of 1 doubles the result through the (1 + dilution) factor.
            Assert.Equal(Bsb(25.0, bunsen25, 510, 250, 1), mb.CalculateBSB(25.0, 1.0, 510, 250, 1), 10);
            // Doubling the second argument doubles the result, so that argument scales the result
            // linearly.
            Assert.Equal(2 * mb.CalculateBSB(20.0, 1.0, 510, 250, 0), mb.CalculateBSB(20.0, 2.0, 510, 250, 0), 10);
        }

        private static CHeadRecord Head(params double[] raw)
        {
            CHeadRecord hr = new CHeadRecord();
            // Only the raw list is filled, so the calculated list starts empty.
            hr.m_ldMValsRaw.AddRange(raw);
            return hr;
        }

        [Fact]
        public void HeadRecalculation_BsbRoutinesScaleTheDropOtherRoutinesKeepTheChange()
        {
            double f = Bsb(20.0, 0.03101, 510, 250, 0);
            foreach (CGlobal.ERoutType rout in new[] { CGlobal.ERoutType.BSBiButch, CGlobal.ERoutType.BSBiStirr, CGlobal.ERoutType.BSBiStirrTemp })
            {
                CHeadRecord bsb = Head(800, 790, 775);
                bsb.RecalculateMVals((byte)rout, 20.0, 510, 250, 0);
                // Each calculated value is the drop from the first raw value times f: 800 - 790 =
                // 10 and 800 - 775 = 25. Near absorbs floating-point rounding.
                Assert.Equal(new[] { 0.0, 10 * f, 25 * f }, bsb.m_ldMValsCalc.ToArray(), new Near());
            }

            CHeadRecord other = Head(12, 15, 11);
            other.RecalculateMVals((byte)CGlobal.ERoutType.Temperature, 20.0, 510, 250, 0);
            // Other routines store the raw change from the first value: 15 - 12 = 3 and 11 - 12 =
            // -1.
            Assert.Equal(new[] { 0.0, 3.0, -1.0 }, other.m_ldMValsCalc.ToArray());

            CHeadRecord imported = Head(800, 790);
            imported.m_ldMValsCalc.AddRange(new[] { 1.5, 2.5 });
            // With the flag cleared, the calculated values already present must survive
            // recalculation.
            imported.m_bRecalcPossible = false;
            imported.RecalculateMVals((byte)CGlobal.ERoutType.BSBiButch, 20.0, 510, 250, 0);
            Assert.Equal(new[] { 1.5, 2.5 }, imported.m_ldMValsCalc.ToArray());

            CHeadRecord empty = Head();
            empty.RecalculateMVals((byte)CGlobal.ERoutType.BSBiButch, 20.0, 510, 250, 0);
            // With no raw values, no calculated values are produced.
            Assert.Empty(empty.m_ldMValsCalc);
        }

        private static CSampleRec Sample(CGlobal.ERoutType rout, int temperature, params double[] raw)
        {
            CSampleRec sr = new CSampleRec();
            sr.m_byRoutine = (byte)rout;
            sr.m_nTemperature_C = temperature;
            sr.m_dVolBottle_ml = 510;
            sr.m_dVolFill_ml = 250;
            sr.m_lHeadRecords.Add(Head(raw));
            return sr;
        }

        [Fact]
        public void SampleRecalculation_OnlyStirrTempUsesTheSampleTemperature()
        {
            CSampleRec stirr = Sample(CGlobal.ERoutType.BSBiStirr, 25, 800, 790);
            CSampleRec stirrTemp = Sample(CGlobal.ERoutType.BSBiStirrTemp, 25, 800, 790);
            CMathBOD mb = new CMathBOD();

            stirr.RecalculateMVals();
            stirrTemp.RecalculateMVals();

            // BSBiStirr is calculated at 20 degrees even though the sample says 25. The drop of 10
            // scales the single-unit result.
            Assert.Equal(10 * mb.CalculateBSB(20.0, 1.0, 510, 250, 0), stirr.m_lHeadRecords[0].m_ldMValsCalc[1], 10);
            Assert.Equal(10 * mb.CalculateBSB(25.0, 1.0, 510, 250, 0), stirrTemp.m_lHeadRecords[0].m_ldMValsCalc[1], 10);
        }

        [Fact]
        public void SampleRecalculation_SnapshotsOfTheSnapshotRoutineStartFromTheFirstRawValue()
        {
            CSampleRec sr = Sample(CGlobal.ERoutType.Temperature, 0, 1000, 1004);
            sr.m_lmvSnapshots.Add(new CMeasVal { m_nTimeElapsed_s = 30, m_dValueRaw = 1003.5 });

            sr.RecalculateMVals();
            // The snapshot value is its raw value minus the head's first raw value: 1003.5 - 1000
            // = 3.5.
            Assert.Equal(3.5, sr.m_lmvSnapshots[0].m_dValueCalc);

            // With two heads there is no single baseline: the snapshots stay as they were.
            sr.m_lHeadRecords.Add(Head(900, 901));
            // Zeroed so the next assert shows whether recalculation wrote to the snapshot.
            sr.m_lmvSnapshots[0].m_dValueCalc = 0;
            sr.RecalculateMVals();
            Assert.Equal(0, sr.m_lmvSnapshots[0].m_dValueCalc);
        }

        [Fact]
        public void CalculateCheckULong_IsTheSumOfTheCharacterCodes()
        {
            // 'A' 65 + 'B' 66 + ',' 44 + '1' 49 + CR 13
            Assert.Equal(237UL, new CLibSafety().CalculateCheckULong("AB,1\r"));
            // An empty string sums to zero.
            Assert.Equal(0UL, new CLibSafety().CalculateCheckULong(""));
        }

        /// <summary>
        /// A tolerance comparer for double arrays. GetHashCode returns a constant so that values
        /// judged equal always share a hash.
        /// </summary>
        private class Near : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double x, double y) { return System.Math.Abs(x - y) < 1e-9; }
            public int GetHashCode(double d) { return 0; }
        }
    }
}
