// Stand-in for the Spc Foundations Primary layer, which is not part of this repository.
using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Primary
{
    /// <summary>An amount with its description.</summary>
    public class SpcfItem
    {
        private readonly string mDescription;
        private readonly SpcfDecimal mAmount;

        public SpcfItem(string description, SpcfDecimal amount)
        {
            mDescription = description;
            mAmount = amount;
        }

        public string Description
        {
            get { return mDescription; }
        }

        public SpcfDecimal Amount
        {
            get { return mAmount; }
        }
    }

    /// <summary>A decimal that keeps the value it was made with.</summary>
    public class SpcfItemizableDecimal
    {
        private readonly SpcfDecimal mOriginalValue;

        public SpcfItemizableDecimal(SpcfDecimal originalValue)
        {
            mOriginalValue = originalValue;
        }

        public SpcfDecimal OriginalValue
        {
            get { return mOriginalValue; }
        }
    }
}
