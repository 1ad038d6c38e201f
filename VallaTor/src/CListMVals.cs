/*
 * A list of measured values whose copy constructor copies each CMeasVal through its own copy
 * constructor, so the copy shares no element objects with the source.
 */
using System.Collections.Generic;

namespace VallaTor
{
    public class CListMVals : List<CMeasVal>
    {
        public CListMVals()
        {
            Clear();
        }

        public CListMVals(CListMVals rhs)
        {
            Clear();

            foreach (CMeasVal mvrhs in rhs)
            {
                CMeasVal mval = new CMeasVal(mvrhs);
                Add(mval);
            }
        }
    }
}
