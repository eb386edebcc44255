namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util
{

	using Intuit.Spc.Foundations.Portability;
	using Intuit.Spc.Foundations.Portability.Text.RegularExpressions;

	using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception;

	public class SpcfBasicPropertyId
	{
		/// <summary>
		/// The whole name must be an uppercase ASCII letter followed by ASCII letters or digits.
		/// "OrderId" passes, while "orderId", "Order_Id" and "" fail.
		/// </summary>
		public const string PropertyNameStringPattern = "^[A-Z][a-zA-Z0-9]*$";

		private static readonly SpcfPattern PropertyNamePattern = SpcfPattern.CreateInstance(PropertyNameStringPattern);

		/// <summary>
		/// Convenient accessor for testing for a valid property name </summary>
		/// <param name="propertyName"> </param>
		/// <returns> true if valid, false if not. Will return false if propertyName is null. </returns>
		public static bool IsValidPropertyName(string propertyName)
		{
		   if (propertyName == null)
		   {
				return false;
		   }
		   return PropertyNamePattern.Matcher(propertyName).Find();
		}

		public override string ToString()
		{
			return "Property ID: '" + PropertyIdName + "'";
		}

		private string mPropertyIdName;

		public SpcfBasicPropertyId(string name)
		{
          // Null is rejected first, so the message built below never concatenates a null name.
          SpcfParamValidator.CheckIsNotNull(name, "name", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

		  if (!IsValidPropertyName(name))
		  {
			  throw new SpcfInvalidSyntaxException("'" + name + "' does not match syntax for Property names: '" + NamePattern + "'");
		  }
		  mPropertyIdName = name;
		}

		// For the use of SpcfDynamicValuesPropertyId.
		protected SpcfBasicPropertyId()
		{
		}

		public static string NamePattern
		{
			get
			{
				return PropertyNameStringPattern;
			}
		}

		/// <summary>
		/// The protected constructor leaves the backing field null, so this returns null unless a
		/// subclass overrides it.
		/// </summary>
		public virtual string PropertyIdName
		{
			get
			{
				return mPropertyIdName;
			}
		}

		/// <summary>
		/// Defaults to the public name, and subclasses may override it.
		/// </summary>
		public virtual string InternalName
		{
			get
			{
				return PropertyIdName;
			}
		}
	}

}
