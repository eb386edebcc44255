/*
 * Drains an iterator into a List<T> in the order it yields items; the SpcfList overload runs the
 * same loop on the list's iterator.
 */
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccessUtil.Tests
{
    /// <summary>Reads what an iterator or a SpcfList gives, in its order.</summary>
    internal static class Items
    {
        public static List<T> Of<T>(ISpcfIterator<T> iter)
        {
            List<T> items = new List<T>();
            while (iter.HasNext())
            {
                items.Add(iter.Next());
            }
            return items;
        }

        /// <summary>
        /// Lets tests compare criteria collections directly.
        /// </summary>
        public static List<T> Of<T>(SpcfList<T> list)
        {
            return Of(list.Iterator);
        }
    }
}
