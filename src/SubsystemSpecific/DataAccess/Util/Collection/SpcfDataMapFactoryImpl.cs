/*
 * Factory that hands out the concrete data map for the abstract map factory; each overload returns
 * a new SpcfDataMapImpl<TKey, TVal>, either plain or built from the given type parameters.
 */
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{
	public sealed class SpcfDataMapFactoryImpl : SpcfDataMapFactory
	{
		public override ISpcfDataMap<TKey, TVal> CreateFactoryInstance<TKey, TVal> ()
		{
			return new SpcfDataMapImpl<TKey, TVal> ();
		}

		public override ISpcfDataMap<TKey, TVal> CreateFactoryInstance<TKey, TVal> (SpcfClass[] typeParams)
		{
			return new SpcfDataMapImpl<TKey, TVal> (typeParams);
		}
	}
}
