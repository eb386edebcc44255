namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
    /// <summary>
    /// Validate sees the value both before and after a change, so a rule can depend on the
    /// transition, not only the result.
    /// </summary>
    public interface ISpcfDataTypeValidator<T>
    {
        /// <summary>
        /// DO NOT RETURN FALSE FOR NO REASON WHEN VALIDATING.
        /// DO NOT RETURN FALSE FOR NO REASON WHEN VALIDATING.
        /// DO NOT RETURN FALSE FOR NO REASON WHEN VALIDATING.
        /// DO NOT RETURN FALSE FOR NO REASON WHEN VALIDATING.
        /// DO NOT RETURN FALSE FOR NO REASON WHEN VALIDATING.
        /// </summary>
        /// <param name="prevValue">The value of the object being modified previously.</param>
        /// <param name="changedValue">The value of the object after the modification.</param>
        bool Validate(T prevValue, T changedValue);
    }
}
