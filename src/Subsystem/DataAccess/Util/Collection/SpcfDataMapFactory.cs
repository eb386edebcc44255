/*
 * Builds maps through static CreateInstance overloads. Each call creates a fresh
 * SpcfDataMapFactoryImpl and delegates to its CreateFactoryInstance with the same type arguments,
 * so nothing is kept between calls.
 */
using System;

using Intuit.Spc.Foundations;
using Intuit.Spc.Foundations.Commons;
using Intuit.Spc.Foundations.Primary;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    public abstract class SpcfDataMapFactory
    {
        public abstract ISpcfDataMap<TKey, TVal> CreateFactoryInstance<TKey, TVal>();
		public abstract ISpcfDataMap<TKey, TVal> CreateFactoryInstance<TKey, TVal>(SpcfClass[] typeParams);

        
        public static ISpcfDataMap<TKey, TVal> CreateInstance<TKey, TVal>()
        {
            return new SpcfDataMapFactoryImpl().CreateFactoryInstance<TKey, TVal>();
        }


        public static ISpcfDataMap<TKey, TVal> CreateInstance<TKey, TVal>(SpcfClass[] typeParams)
        {
            return new SpcfDataMapFactoryImpl().CreateFactoryInstance<TKey, TVal>(typeParams);
        }

        public static ISpcfDataMap<TKey, TVal> CreateInstance<TKey, TVal>(Type typeOfK, Type typeOfV)
        {
            // Builds a two-element array with the key's SpcfClass at index 0 and the value's at
            // index 1. For example, (typeof(string), typeof(int)) puts the string class first;
            // swapping the arguments swaps the entries.
            SpcfClass[] typeParams = new SpcfClass[]{SpcfClass.CreateInstance(typeOfK), SpcfClass.CreateInstance(typeOfV)};

            return new SpcfDataMapFactoryImpl().CreateFactoryInstance<TKey, TVal>(typeParams);
        }
    }
}
