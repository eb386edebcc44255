/*
 * Runs a query and returns its results as a list of T.
 */
using Intuit.Spc.Foundations.Portability.Collections;
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{
    public interface ISpcfQuery
    {
        SpcfList<T> Find<T>();
    }
}
