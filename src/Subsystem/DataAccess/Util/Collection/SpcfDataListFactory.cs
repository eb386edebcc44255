/*
 * Builds list instances without the caller holding a factory. Each static CreateInstance overload
 * creates a new SpcfDataListFactoryImpl on every call and forwards to its matching
 * CreateFactoryInstance. The abstract CreateFactoryInstance methods are what that implementation
 * supplies.
 */
using System;

using Intuit.Spc.Foundations;
using Intuit.Spc.Foundations.Commons;
using Intuit.Spc.Foundations.Primary;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    public abstract class SpcfDataListFactory
    {
        public abstract ISpcfDataList<T> CreateFactoryInstance<T>();
        public abstract ISpcfDataList<T> CreateFactoryInstance<T>(SpcfClass[] typeParams);

        public static ISpcfDataList<T> CreateInstance<T>()
        {
            return new SpcfDataListFactoryImpl().CreateFactoryInstance<T>();
        }

        public static ISpcfDataList<T> CreateInstance<T>(SpcfClass[] typeParams)
        {
            return new SpcfDataListFactoryImpl().CreateFactoryInstance<T>(typeParams);
        }

        public static ISpcfDataList<T> CreateInstance<T>(Type typeOfT)
        {
            // Wraps the single Type in a one-element SpcfClass array, so this overload reuses the
            // typeParams path instead of having its own.
            SpcfClass[] typeParams = new SpcfClass[]{SpcfClass.CreateInstance(typeOfT)};

            return new SpcfDataListFactoryImpl().CreateFactoryInstance<T>(typeParams);
        }
    }
}
