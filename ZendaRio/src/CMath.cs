/*
 * Small numeric helpers: a Celsius-to-Fahrenheit conversion, and a calculation that combines a
 * pressure difference, two volumes and a dilution factor, with its coefficient D taken from a
 * fourth-order temperature polynomial.
 */
namespace ZendaRio
{
    public class CSubsidiary
    {
        public CSubsidiary()
        {
        }
    }

    public class CMathTemp
    {
        public double GetTempFahrenheit(double dTemperature_Celsius)
        {
            // Example: 100 gives 32 + 900/5 = 212.
            return 32.0 + dTemperature_Celsius * 9.0 / 5.0;
        }
    }

    public class CMathBOD
    {
        /// <summary>
        /// Temperature in Celsius; at exactly 20.0 the fixed coefficient D is used, otherwise the
        /// polynomial value. vpro must be nonzero or volumeRatio divides by zero.
        /// </summary>
        public double CalculateBSB(double temp, double pdiff, double vfla, double vpro, double verduennung)
        {
            double R = 31999.0;
            double P = 83.143;
            double D = 0.03101;
            double T0 = 273.15;
            double T = T0 + temp;
            // This is an exact equality test, so 20.0001 still goes through Bunsen.
            if (temp != 20.0)
            {
                D = this.Bunsen(temp);
            }
            double pressureTerm = R * pdiff / (P * T);
            double volumeRatio = (vfla - vpro) / vpro;
            double absorptionTerm = D * T / T0;
            // A verduennung of 0 leaves the product unscaled; 1 doubles it.
            return pressureTerm * (volumeRatio + absorptionTerm) * (1.0 + verduennung);
        }

        /// <summary>
        /// Sums a[i]*temp^i for i = 0..4, building each power step by step; at temp 0 it returns
        /// just 0.0492.
        /// </summary>
        private double Bunsen(double temp)
        {
            double[] a = new double[]
            {
                0.0492,
                -0.001407,
                3.43E-05,
                -5.513E-07,
                4.126E-09
            };
            double result = 0.0;
            double power = 1.0;
            for (int i = 0; i < 5; i++)
            {
                result += a[i] * power;
                power *= temp;
            }
            return result;
        }
    }
}
