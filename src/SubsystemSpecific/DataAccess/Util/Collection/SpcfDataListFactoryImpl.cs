/*
 * Factory that hands out the concrete data list for the abstract list factory; each overload
 * creates a new, empty SpcfDataListImpl<T>, with or without type parameters.
 */
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{
	public sealed class SpcfDataListFactoryImpl : SpcfDataListFactory
	{
		public override ISpcfDataList<T> CreateFactoryInstance<T> ()
		{
			// Creates a list with no type parameters set, so TypeParams returns an empty array and
			// TypeOfT returns null until TypeParams is assigned.
			return new SpcfDataListImpl<T> ();
		}

		public override ISpcfDataList<T> CreateFactoryInstance<T> (SpcfClass[] typeParams)
		{
			// The type parameters go through the TypeParams setter, so they must hold exactly one
			// non-null type or construction throws.
			return new SpcfDataListImpl<T> (typeParams);
		}
	}
}
