/*
 * Builds tagged-value lists through static CreateInstance overloads. Each call creates a new
 * SpcfTaggedValueDataListFactoryImpl and forwards to its CreateFactoryInstance. Both type
 * arguments are passed along: T for the values and TV, which must implement ISpcfTaggedValue<T>.
 */
using System;

using Intuit.Spc.Foundations;
using Intuit.Spc.Foundations.Commons;
using Intuit.Spc.Foundations.Primary;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    public abstract class SpcfTaggedValueDataListFactory
    {
        public abstract ISpcfTaggedValueDataList<T> CreateFactoryInstance<T, TV>() where TV : ISpcfTaggedValue<T>;
        public abstract ISpcfTaggedValueDataList<T> CreateFactoryInstance<T, TV>(SpcfClass[] typeParams) where TV : ISpcfTaggedValue<T>;


        public static ISpcfTaggedValueDataList<T> CreateInstance<T, TV>() where TV : ISpcfTaggedValue<T>
        {
            return new SpcfTaggedValueDataListFactoryImpl().CreateFactoryInstance<T, TV>();
        }

        public static ISpcfTaggedValueDataList<T> CreateInstance<T, TV>(SpcfClass[] typeParams) where TV : ISpcfTaggedValue<T>
        {
            return new SpcfTaggedValueDataListFactoryImpl().CreateFactoryInstance<T, TV>(typeParams);
        }

        public static ISpcfTaggedValueDataList<T> CreateInstance<T, TV>(Type typeOfTV) where TV : ISpcfTaggedValue<T>
        {
            // The Type given here describes the tagged-value type TV, not the element type T. It
            // becomes the sole entry of the typeParams array.
            SpcfClass[] typeParams = new SpcfClass[]{SpcfClass.CreateInstance(typeOfTV)};

            return new SpcfTaggedValueDataListFactoryImpl().CreateFactoryInstance<T, TV>(typeParams);
        }
    }
}
