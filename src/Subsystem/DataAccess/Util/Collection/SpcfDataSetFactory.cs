/*
 * Builds sets through static CreateInstance overloads. Each call instantiates a new
 * SpcfDataSetFactoryImpl and forwards to the CreateFactoryInstance overload with the same
 * arguments. Besides the parameterless and type-parameter forms, there is one that takes a
 * comparator.
 */
using System;

using Intuit.Spc.Foundations;
using Intuit.Spc.Foundations.Commons;
using Intuit.Spc.Foundations.Primary;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    public abstract class SpcfDataSetFactory
    {
        public abstract ISpcfDataSet<T> CreateFactoryInstance<T>();
        public abstract ISpcfDataSet<T> CreateFactoryInstance<T>(ISpcfComparator<T> comparator);
        public abstract ISpcfDataSet<T> CreateFactoryInstance<T>(SpcfClass[] typeParams);
        

        public static ISpcfDataSet<T> CreateInstance<T>()
        {
            return new SpcfDataSetFactoryImpl().CreateFactoryInstance<T>();
        }

        /// <summary>
        /// Passes the comparator straight to the implementation without checking or wrapping it.
        /// </summary>
        public static ISpcfDataSet<T> CreateInstance<T>(ISpcfComparator<T> comparator)
        {
            return new SpcfDataSetFactoryImpl().CreateFactoryInstance<T>(comparator);
        }

        public static ISpcfDataSet<T> CreateInstance<T>(SpcfClass[] typeParams)
        {
            return new SpcfDataSetFactoryImpl().CreateFactoryInstance<T>(typeParams);
        }

        public static ISpcfDataSet<T> CreateInstance<T>(Type typeOfT)
        {
            // Converts the one Type into a one-element SpcfClass array and goes through the
            // typeParams overload, so both paths end in the same implementation call.
            SpcfClass[] typeParams = new SpcfClass[]{SpcfClass.CreateInstance(typeOfT)};

            return new SpcfDataSetFactoryImpl().CreateFactoryInstance<T>(typeParams);
        }
    }
}
