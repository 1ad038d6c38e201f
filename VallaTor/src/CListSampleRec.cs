/*
 * A list of sample records whose copy constructor builds a new CSampleRec from each source
 * element, so the copy shares no element objects with the source.
 */
using System.Collections.Generic;

namespace VallaTor
{
    public class CListSampleRec : List<CSampleRec>
    {
        public CListSampleRec()
        {
            Clear();
        }

        public CListSampleRec(CListSampleRec rhs)
        {
            Clear();

            foreach (CSampleRec srRhs in rhs)
            {
                CSampleRec sr = new CSampleRec(srRhs);
                Add(sr);
            }
        }
    }
}
