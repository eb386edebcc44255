// Stand-in for the Spc Foundations Portability layer, which is not part of this repository.
using System.Text.RegularExpressions;

namespace Intuit.Spc.Foundations.Portability.Text.RegularExpressions
{
    /// <summary>A compiled regular expression.</summary>
    public sealed class SpcfPattern
    {
        private readonly Regex mRegex;

        private SpcfPattern(Regex regex)
        {
            mRegex = regex;
        }

        public static SpcfPattern CreateInstance(string pattern)
        {
            return new SpcfPattern(new Regex(pattern));
        }

        public SpcfMatcher Matcher(string input)
        {
            return new SpcfMatcher(mRegex, input);
        }
    }

    /// <summary>Finds the pattern's matches in one input, one after the other.</summary>
    public sealed class SpcfMatcher
    {
        private readonly Regex mRegex;
        private readonly string mInput;
        private Match mMatch;

        internal SpcfMatcher(Regex regex, string input)
        {
            mRegex = regex;
            mInput = input;
        }

        /// <returns>true when a next match was found.</returns>
        public bool Find()
        {
            mMatch = (mMatch == null) ? mRegex.Match(mInput) : mMatch.NextMatch();
            return mMatch.Success;
        }
    }
}
