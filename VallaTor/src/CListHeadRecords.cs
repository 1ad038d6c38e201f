/*
 * A list of head records whose copy constructor builds a new CHeadRecord for each source element,
 * so the copy shares no element objects with the source.
 */
using System.Collections.Generic;

namespace VallaTor
{
    public class CListHeadRecords : List<CHeadRecord>
    {
        public CListHeadRecords()
        {
            Clear();
        }

        public CListHeadRecords(CListHeadRecords rhs)
        {
            Clear();

            foreach (CHeadRecord hrRhs in rhs)
            {
                CHeadRecord hr = new CHeadRecord(hrRhs);
                Add(hr);
            }
        }
    }
}
