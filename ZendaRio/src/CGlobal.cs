namespace ZendaRio
{
    public class CGlobal
    {
        /// <summary>
        /// Measuring routines as numbered by the controller: 2 carries its own temperature, 3 is
        /// the snapshot routine.
        /// </summary>
        public enum ERoutType
        {
            BSBiButch = 0,
            BSBiStirr = 1,
            BSBiStirrTemp = 2,
            Temperature = 3
        }
    }
}
