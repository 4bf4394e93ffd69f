/*
 * Helpers for lists of uint pairs: a comparer that orders by the first value and puts nulls first,
 * and a converter from nested object lists.
 */
using System;
using Avocadow.Type;
using System.Collections.Generic;

namespace Prisaro.Parser
{
    public class TupleUintUintUtil
    {
        /// <summary>
        /// Only v0 is compared, so pairs with equal first values but different second values
        /// compare as equal. A null sorts before any pair, and two nulls are equal.
        /// </summary>
        static public int Compare(Tuple<uint, uint> t1, Tuple<uint, uint> t2)
        {
            if (t1 == null)
            {
                if (t2 == null)
                {
                    return 0; // t1 == t2
                }
                return -1; // t1 < t2
            }
            else // t1 != null
            {
                if (t2 == null)
                {
                    return 1; // t1 > t2
                }
                return t1.v0.CompareTo(t2.v0);
            }
        }

        /// <summary>
        /// The data must be a List&lt;object&gt; of List&lt;object&gt;, or the casts throw
        /// InvalidCastException. Inner lists without exactly two items are skipped, so [[1,2],[3]]
        /// gives the single pair (1,2).
        /// </summary>
        static public List<Tuple<uint, uint>> Convert(object data)
        {
            List<Tuple<uint, uint>> result = new List<Tuple<uint, uint>>();
            List<object> temp = (List<object>)data;
            for (int i = 0; i < temp.Count; i++)
            {
                List<object> internalList = (List<object>)temp[i];
                if (internalList.Count == 2)
                {
                    result.Add(new Tuple<uint, uint>(System.Convert.ToUInt32(internalList[0]), System.Convert.ToUInt32(internalList[1])));
                }
            }
            return result;
        }
    }
}
