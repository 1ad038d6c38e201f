namespace AchatOC
{
    /// <summary>
    /// Texts of a sample for display, and the sample name and head serial numbers taken from the
    /// text of a sample file.
    /// </summary>
    class CFormat
    {
        public bool FormatSampleName(ref string strOut, string strSampleName)
        {
            strOut = strSampleName.Trim();
            return true;
        }

        /// <summary>
        /// Routine name, duration in minutes and, for a calibration test, the mark "CAL" that
        /// CImport looks for; e.g. "BOD batch, 7200 min, CAL".
        /// </summary>
        public bool FormatType(ref string strOut, bool bCalTest, byte byRoutine, int nDuration_min)
        {
            string strRoutine = Program.g_resMan.GetString("strRoutType" + byRoutine);

            if (strRoutine == null)
            {
                strRoutine = byRoutine.ToString();
            }
            strOut = strRoutine + ", " + nDuration_min + " min";
            if (bCalTest)
            {
                strOut += ", CAL";
            }
            return true;
        }

        public bool ExtractSampleName(ref string strSampleName, string strLine)
        {
            strSampleName = strLine.Trim();
            return true;
        }

        public bool ExtractSerNo(ref string strSerNo, string strField)
        {
            strSerNo = strField.Trim();
            return true;
        }
    }
}
