/*
 * Builds tagged-value sets through static CreateInstance overloads. Each call creates a new
 * SpcfTaggedValueDataSetFactoryImpl and delegates to its CreateFactoryInstance with T as the
 * element type; nothing is cached between calls.
 */
using System;

using Intuit.Spc.Foundations;
using Intuit.Spc.Foundations.Commons;
using Intuit.Spc.Foundations.Primary;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    public abstract class SpcfTaggedValueDataSetFactory
    {
        public abstract ISpcfTaggedValueDataSet<T> CreateFactoryInstance<T>();
        public abstract ISpcfTaggedValueDataSet<T> CreateFactoryInstance<T>(SpcfClass[] typeParams);


        public static ISpcfTaggedValueDataSet<T> CreateInstance<T>()
        {
            return new SpcfTaggedValueDataSetFactoryImpl().CreateFactoryInstance<T>();
        }

        public static ISpcfTaggedValueDataSet<T> CreateInstance<T>(SpcfClass[] typeParams)
        {
            return new SpcfTaggedValueDataSetFactoryImpl().CreateFactoryInstance<T>(typeParams);
        }

        public static ISpcfTaggedValueDataSet<T> CreateInstance<T>(Type typeOfT)
        {
            // A single Type becomes a one-element SpcfClass array, so this overload shares the
            // typeParams path.
            SpcfClass[] typeParams = new SpcfClass[]{SpcfClass.CreateInstance(typeOfT)};

            return new SpcfTaggedValueDataSetFactoryImpl().CreateFactoryInstance<T>(typeParams);
        }
    }
}
