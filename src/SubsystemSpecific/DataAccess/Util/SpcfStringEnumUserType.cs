/*
 * Maps an enum property to a string column for NHibernate, which first calls SetParameterValues
 * with the mapping's TypeName and optional MaxLength to resolve the enum type and build the
 * column's string SQL type. That call must come first: SqlTypes, ReturnedType and parsing read the
 * fields it fills. Writes store the value's ToString name, and reads parse the column text back
 * case-insensitively, leaving database nulls as null. Values are treated as immutable, so copying
 * and replacing hand back the same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using NHibernate;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util
{
	/// <summary>
	/// Persistent type for platform Foundations Framework Enum
	/// This type handles conversions to and from an enum type and its string representation to be persisted in a database
	/// </summary>
	public class SpcfStringEnumUserType : IEnhancedUserType, IParameterizedType
	{
        public SpcfStringEnumUserType()
		{
		}

        #region Parameterized

        /// <summary>
        /// The parameter name for the EnumClassName in the XML mapping
        /// </summary>
        public const string TypeNameParam = "TypeName";

        /// <summary>
        /// Defines the Setter method for IParameterizedType.
        /// Parameters can be defined in either the property mapping schema, or in the parameter definition.
        /// <p>
        /// Any parameters set override the default for the class implementing the
        /// User Type interface.
        /// </p>
        /// </summary>
        /// <param name="parameters">Name/Value pairs of the parameters to use.</param>

        public void SetParameterValues(IDictionary<string, string> parameters)
        {
            if (parameters != null)
            {
                if (parameters.ContainsKey(TypeNameParam) && parameters[TypeNameParam] != null)
                {
                    // TypeName must resolve through Type.GetType, so a type outside the calling
                    // assembly and mscorlib needs an assembly-qualified name.
                    SetEnumClassName(parameters[TypeNameParam]);
                }

                if (parameters.ContainsKey("MaxLength") && parameters["MaxLength"] != null)
                {
                    // Int32.Parse throws on non-numeric text; the length must be read before the
                    // SQL type below is built.
                    mMaxLength = Int32.Parse(parameters["MaxLength"]);
                }
            }

            // Runs even with null parameters, yielding a string type of the default length of 255.
            mSqlType = SqlTypeFactory.GetString(mMaxLength);
        }   

        protected void SetEnumClassName(string enumClassName)
		{
			// Type.GetType returns null for an unknown name, turned into a mapping error below.
			Type enumClass = System.Type.GetType(enumClassName);

			if (enumClass == null)
			{
				throw new MappingException(enumClassName + " could not be found");
			}
			
			if (enumClass.IsEnum)
			{
				mEnumClass = enumClass;
			}
			else
			{
				throw new MappingException(enumClass.Name + " did not inherit from System.Enum");
			}
        }

        #endregion
        #region IUserType Members

        /// <summary>
        /// Compares the string forms, so two nulls, or the same instance, are equal via the
        /// reference test, while null versus a value compares "" with the value's name.
        /// </summary>
        public new bool Equals(object x, object y)
        {
            if (x == y)
            {
                return true;
            }
            else
            {
                return GetValue(x).Equals(GetValue(y));
            }
        }

        public int GetHashCode(object x)
        {
            return ((x == null) ? 0 : x.GetHashCode());
        }

        public SqlType[] SqlTypes
        {
            get
            {
                SqlType[] types = new SqlType[1];
                types[0] = mSqlType;
                return types;
			}
		}

        public object DeepCopy(object value)
        {
            return value;
        }

        
        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            if (value == null)
            {
                ((IDbDataParameter)cmd.Parameters[index]).Value = DBNull.Value;
            }
            else
            {
                // Stores the enum member's name, e.g. Color.Red becomes "Red".
                NHibernateUtil.String.Set(cmd, value.ToString(), index, session);
            }
        }

        public Type ReturnedType
        {
            get
            {
                return mEnumClass;
            }
        }

		public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
		{
            object toConvert = NHibernateUtil.String.NullSafeGet(rs, names, session);

            if (toConvert != null)
            {
                // Null column values are returned as null without parsing.
                toConvert = GetInstance(toConvert);
            }

			return toConvert;
		}

		public bool IsMutable
		{
			get
			{
				// Immutable, so DeepCopy returning the same instance is sufficient.
				return false;
			}
		}

        #endregion

        #region IEnhancedUserType Members

        public object FromXMLString(string str)
        {
            if (str == null)
            {
                return null;
            }
            // Case-insensitive, so "red" yields Red; an unknown name throws ArgumentException
            // directly instead of the HibernateException GetInstance raises.
            return Enum.Parse(mEnumClass, str, true);
        }

        public string ToXMLString(object value)
        {
            if (value == null)
            {
                return null;
            }
            return value.ToString();
        }

        public string ObjectToSQLString(object obj)
        {
            // Wraps the name in single quotes, e.g. Red gives 'Red' and null gives ''.
            return "\'" + GetValue(obj) + "\'";
        }

		#endregion

		#region SpcfEnumUserType Members

		public object GetInstance(object code)
		{
			try
			{
				// A non-string code becomes null, and the resulting ArgumentNullException is an
				// ArgumentException, so it is wrapped like an unknown name.
				return Enum.Parse(mEnumClass, code as string, true);
			}
			catch (ArgumentException ex)
			{
				throw new HibernateException(string.Format("Can't Parse {0} as {1}" ,code, mEnumClass.Name), ex);
			}
		}

		public object GetValue(object code)
		{
			if (code == null)
			{
				return string.Empty;
			}
			return code.ToString();
		}

		#endregion
        #region ICloneable Members

        public object Assemble(object cached, object owner)
        {
            return null;
        }

        public object Disassemble(object value)
        {
            return null;
        }

        public object Replace(object original, object target, object owner)
        {
            // Immutable values need no merging, so the detached value is reused as is.
            return original;
        }

        #endregion

        /// <summary>
        /// Null until SetEnumClassName succeeds.
        /// </summary>
        private Type mEnumClass;
        private SqlType mSqlType;
        private int mMaxLength = SpcfStringEnumUserType.DefaultMaxLength;
        public const int DefaultMaxLength = 255;
    }
}
