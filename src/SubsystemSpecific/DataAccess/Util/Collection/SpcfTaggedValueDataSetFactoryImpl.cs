/*
 * Creates tagged-value data sets for the abstract factory: the parameterless overload returns an
 * empty set, and the other passes its type parameters to the set's validating constructor.
 */
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{
	public sealed class SpcfTaggedValueDataSetFactoryImpl : SpcfTaggedValueDataSetFactory
	{
		public override ISpcfTaggedValueDataSet<T> CreateFactoryInstance<T>()
		{
			return new SpcfTaggedValueDataSetImpl<T>();
		}

        public override ISpcfTaggedValueDataSet<T> CreateFactoryInstance<T>(SpcfClass[] typeParams)
        {
            return new SpcfTaggedValueDataSetImpl<T>(typeParams);
        }
    }
}
