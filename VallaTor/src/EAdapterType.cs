/*
 * Adapter kinds from the MAID answer; ADAPTERTYPE_NA marks that none was recognised.
 */
namespace VallaTor
{
    public enum EAdapterType
    {
        ADAPTERTYPE_NA = 0,
        OC100,
        OC110
    }
}
