using System;

namespace QUALARELLibSafety
{
    public class CLibSafety
    {
        /// <summary>
        /// Checksum of a controller answer: the sum of the character codes of strData.
        /// </summary>
        public UInt64 CalculateCheckULong(string strData)
        {
            UInt64 nSum = 0;

            foreach (char c in strData)
            {
                nSum += (UInt64)c;
            }

            return nSum;
        }
    }
}
