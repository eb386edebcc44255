/*
 * Checks a string against a maximum length and treats null as valid; "abc" with maxLength 3 passes
 * and "abcd" fails.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Validation
{


	public sealed class SpcfBasicTypeValidation
	{
		public SpcfBasicTypeValidation()
		{
		}

		public static bool IsStringLengthValid(string str, int maxLength)
		{
		   return str == null || str.Length <= maxLength;
		}
	}

}
