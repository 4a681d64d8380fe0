/*
 * Sorts presentation arcs in ascending Order for any sort that takes an IComparer; arcs with equal
 * Order compare as zero, so their relative position depends on the sorting algorithm.
 */
using System.Collections;
using System.Collections.Generic;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    internal class PresentationArc_SortByOrderID : IComparer<PresentationArc>
    {
        /// <summary>
        /// Explicit interface implementation, so Compare can only be called through an
        /// IComparer&lt;PresentationArc&gt; reference, not on the class type directly.
        /// </summary>
        int System.Collections.Generic.IComparer<TaxonomyLoader.PresentationArc>.Compare(PresentationArc x, PresentationArc y)
        {
            int result;
            if (x.Order > y.Order)
            {
                result = 1;
            }
            else
            {
                if (x.Order < y.Order)
                {
                    result = -1;
                }
                else
                {
                    result = 0;
                }
            }
            return result;
        }
    }
}
