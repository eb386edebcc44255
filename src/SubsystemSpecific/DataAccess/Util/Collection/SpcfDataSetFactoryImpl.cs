/*
 * Factory that creates SpcfDataSetImpl<T> instances, passing an optional comparator or
 * type-parameter array straight to the matching constructor.
 */
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection
{
  public sealed class SpcfDataSetFactoryImpl : SpcfDataSetFactory
  {
    public override ISpcfDataSet<T> CreateFactoryInstance<T>()
    {
      return new SpcfDataSetImpl<T>();
    }

    /// <summary>
    /// Each overload returns a new set; nothing is cached or shared between calls.
    /// </summary>
    public override ISpcfDataSet<T> CreateFactoryInstance<T>(ISpcfComparator<T> comparator)
    {
      return new SpcfDataSetImpl<T>(comparator);
    }

    public override ISpcfDataSet<T> CreateFactoryInstance<T>(SpcfClass[] typeParams)
    {
      return new SpcfDataSetImpl<T>(typeParams);
    }
  }
}
