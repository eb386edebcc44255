/*
 * A closed set of query expression kinds, each a static instance created once with a fixed name.
 * The private constructor stops other code from adding kinds. Equality and hashing use only the
 * name string.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{

	using Intuit.Spc.Foundations.Portability;

	public sealed class SpcfExpressionType
	{
		public static readonly SpcfExpressionType Equal = new SpcfExpressionType("Equal");
		public static readonly SpcfExpressionType NotEqual = new SpcfExpressionType("NotEqual");
		public static readonly SpcfExpressionType Like = new SpcfExpressionType("Like");
		public static readonly SpcfExpressionType CaseInsensitiveLike = new SpcfExpressionType("CaseInsensitiveLike");
		public static readonly SpcfExpressionType GreaterThan = new SpcfExpressionType("GreaterThan");
		public static readonly SpcfExpressionType LessThan = new SpcfExpressionType("LessThan");
		public static readonly SpcfExpressionType GreaterThanOrEqual = new SpcfExpressionType("GreaterThanOrEqual");
		public static readonly SpcfExpressionType LessThanOrEqual = new SpcfExpressionType("LessThanOrEqual");
		public static readonly SpcfExpressionType PropertyEqual = new SpcfExpressionType("PropertyEqual");
		public static readonly SpcfExpressionType PropertyNotEqual = new SpcfExpressionType("PropertyNotEqual");
		public static readonly SpcfExpressionType PropertyGreaterThan = new SpcfExpressionType("PropertyGreaterThan");
		public static readonly SpcfExpressionType PropertyLessThan = new SpcfExpressionType("PropertyLessThan");
		public static readonly SpcfExpressionType PropertyGreaterThanOrEqual = new SpcfExpressionType("PropertyGreaterThanOrEqual");
		public static readonly SpcfExpressionType PropertyLessThanOrEqual = new SpcfExpressionType("PropertyLessThanOrEqual");
		public static readonly SpcfExpressionType Between = new SpcfExpressionType("Between");
		public static readonly SpcfExpressionType And = new SpcfExpressionType("And");
		public static readonly SpcfExpressionType Or = new SpcfExpressionType("Or");
		public static readonly SpcfExpressionType IsNull = new SpcfExpressionType("IsNull");
		public static readonly SpcfExpressionType IsNotNull = new SpcfExpressionType("IsNotNull");
		public static readonly SpcfExpressionType In = new SpcfExpressionType("In");
		public static readonly SpcfExpressionType Not = new SpcfExpressionType("Not");
		public static readonly SpcfExpressionType IdEqual = new SpcfExpressionType("IdEqual");

		private string mName;

		/// <summary>
		/// Rejects a null or blank name; the only callers are the static field initializers above,
		/// each passing a literal.
		/// </summary>
		private SpcfExpressionType(string name)
		{

			SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

			mName = name;
		}

		/// <summary>
		/// Hashes the name alone, as Equals compares only Name; the result is 31 * 1 +
		/// Name.GetHashCode(), so equal names give equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + Name.GetHashCode();
			return result;
		}

		/// <summary>
		/// Sealed so no subclass can change equality; null gives false, the same reference gives
		/// true, and a different runtime type gives false before the cast.
		/// </summary>
		public sealed override bool Equals(object obj)
		{

		   if (obj == null)
		   {
			  return false;
		   }

		   // This is a reference comparison, because the class declares no == operator.
		   if (this == obj)
		   {
			   return true;
		   }
		   if (GetType() != obj.GetType())
		   {
			   return false;
		   }

		   SpcfExpressionType other = (SpcfExpressionType) obj;

		   // CompareOrdinal compares character codes, so names differing only in case, such as
		   // "Equal" and "equal", are unequal.
		   if (string.CompareOrdinal(Name, other.Name) != 0)
		   {
				return false;
		   }
		   return true;
		}

		public string Name
		{
			get
			{
				return mName;
			}
		}
	}

}
