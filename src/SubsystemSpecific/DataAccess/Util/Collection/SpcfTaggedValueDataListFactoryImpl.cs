/*
 * Supplies tagged-value data lists by overriding both factory methods of
 * SpcfTaggedValueDataListFactory, each building a SpcfTaggedValueDataListImpl<T, TV>, the second
 * passing typeParams on to its constructor.
 */
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{
	public sealed class SpcfTaggedValueDataListFactoryImpl : SpcfTaggedValueDataListFactory
	{
		public override ISpcfTaggedValueDataList<T> CreateFactoryInstance<T, TV>()
		{
			return new SpcfTaggedValueDataListImpl<T, TV>();
		}

		public override ISpcfTaggedValueDataList<T> CreateFactoryInstance<T, TV>(SpcfClass[] typeParams)
		{
			return new SpcfTaggedValueDataListImpl<T, TV>(typeParams);
		}
	}
}
