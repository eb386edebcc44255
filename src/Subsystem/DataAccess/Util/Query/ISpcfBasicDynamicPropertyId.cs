/*
 * Names a property for queries and converts comparison values to its persisted type.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{
    public interface ISpcfBasicDynamicPropertyId {
        object ConvertComparisonValueToActualPersistedType(object valueToConvert);
        string PropertyNameForQuery { get; }
    }
}
