namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{
    using System;
    using Intuit.Spc.Foundations.Portability;
    using Intuit.Spc.Foundations.Subsystem.DataModel.Framework.Domainmodel;
    using Intuit.Spc.Foundations.Portability.Collections;

    /// <summary>
    /// Expression class to be used to create expression object through the static methods provided.
    /// </summary>
    public abstract class SpcfExpression : ISpcfExpression
    {
        #region Member Fields

        private SpcfExpressionType mExpressionType;

        #endregion

        #region Constructors

        /// <summary>
        /// Internal, so only this assembly can add expression kinds, and outside callers use the
        /// static factories. The type passed here is what tells apart expressions of the same
        /// class; Equal and NotEqual both give a SpcfMatchValueExpression.
        /// </summary>
        internal SpcfExpression(SpcfExpressionType expressionType)
        {
            SpcfParamValidator.CheckIsNotNull(expressionType, "expressionType",
                0, 0,
                SpcfArchitectureModuleEnum.DataAccess.Id);

            mExpressionType = expressionType;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Build an Equals expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="propertyValue">Property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchValueExpression Equal(SpcfBasicPropertyId propertyId, object propertyValue)
        {
            // Each factory passes its arguments straight to a constructor and adds only the
            // SpcfExpressionType tag.
            return new SpcfMatchValueExpression(SpcfExpressionType.Equal, propertyId, propertyValue);
        }

        /// <summary>
        /// Build a Not Equals expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="propertyValue">Property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchValueExpression NotEqual(SpcfBasicPropertyId propertyId, object propertyValue)
        {
            return new SpcfMatchValueExpression(SpcfExpressionType.NotEqual, propertyId, propertyValue);
        }


        /// <summary>
        /// Build an Equals expression that compares the id of an object.
        /// </summary>
        /// <param name="propertyValue">Property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchValueExpression IdEqual(object propertyValue)
        {
            // Takes no property id because the comparison is against the object's id, not a named
            // property.
            return new SpcfMatchValueExpression(SpcfExpressionType.IdEqual, propertyValue);
        }

        /// <summary>
        /// Build a Like expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="propertyValue">Property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchValueExpression Like(SpcfBasicPropertyId propertyId, object propertyValue)
        {
            return new SpcfMatchValueExpression(SpcfExpressionType.Like, propertyId, propertyValue);
        }

        /// <summary>
        /// Build a Case Insensitive Like expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="propertyValue">Property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchValueExpression CaseInsensitiveLike(SpcfBasicPropertyId propertyId, object propertyValue)
        {
            return new SpcfMatchValueExpression(SpcfExpressionType.CaseInsensitiveLike, propertyId, propertyValue);
        }

        /// <summary>
        /// Build a Greater Than expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="propertyValue">Property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchValueExpression GreaterThan(SpcfBasicPropertyId propertyId, object propertyValue)
        {
            return new SpcfMatchValueExpression(SpcfExpressionType.GreaterThan, propertyId, propertyValue);
        }

        /// <summary>
        /// Build a Less Than expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="propertyValue">Property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchValueExpression LessThan(SpcfBasicPropertyId propertyId, object propertyValue)
        {
            return new SpcfMatchValueExpression(SpcfExpressionType.LessThan, propertyId, propertyValue);
        }

        /// <summary>
        /// Build a Greater Than Or Equal expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="propertyValue">Property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchValueExpression GreaterThanOrEqual(SpcfBasicPropertyId propertyId, object propertyValue)
        {
            return new SpcfMatchValueExpression(SpcfExpressionType.GreaterThanOrEqual, propertyId, propertyValue);
        }

        /// <summary>
        /// Build a Less Than Or Equal expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="propertyValue">Property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchValueExpression LessThanOrEqual(SpcfBasicPropertyId propertyId, object propertyValue)
        {
            return new SpcfMatchValueExpression(SpcfExpressionType.LessThanOrEqual, propertyId, propertyValue);

        }

        /// <summary>
        /// Build a Properties of the same class are Equal expression.
        /// </summary>
        /// <param name="propertyId">First property used in this expression.</param>
        /// <param name="otherPropertyId">Second property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchPropertyExpression PropertyEqual(SpcfBasicPropertyId propertyId, SpcfBasicPropertyId otherPropertyId)
        {
            // These compare one property with another property of the same class, not with a
            // value.
            return new SpcfMatchPropertyExpression(SpcfExpressionType.PropertyEqual, propertyId, otherPropertyId);
        }

        /// <summary>
        /// Build a Properties of the same class are Not Equal expression.
        /// </summary>
        /// <param name="propertyId">First property used in this expression.</param>
        /// <param name="otherPropertyId">Second property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchPropertyExpression PropertyNotEqual(SpcfBasicPropertyId propertyId, SpcfBasicPropertyId otherPropertyId)
        {
            return new SpcfMatchPropertyExpression(SpcfExpressionType.PropertyNotEqual, propertyId, otherPropertyId);
        }

        /// <summary>
        /// Build a Properties of the same class are Greater Than expression.
        /// </summary>
        /// <param name="propertyId">First property used in this expression.</param>
        /// <param name="otherPropertyId">Second property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchPropertyExpression PropertyGreaterThan(SpcfBasicPropertyId propertyId, SpcfBasicPropertyId otherPropertyId)
        {
            return new SpcfMatchPropertyExpression(SpcfExpressionType.PropertyGreaterThan, propertyId, otherPropertyId);
        }

        /// <summary>
        /// Build a Properties of the same class are Less Than expression.
        /// </summary>
        /// <param name="propertyId">First property used in this expression.</param>
        /// <param name="otherPropertyId">Second property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchPropertyExpression PropertyLessThan(SpcfBasicPropertyId propertyId, SpcfBasicPropertyId otherPropertyId)
        {
            return new SpcfMatchPropertyExpression(SpcfExpressionType.PropertyLessThan, propertyId, otherPropertyId);
        }

        /// <summary>
        /// Build a Properties of the same class are Greater Than Or Equal expression.
        /// </summary>
        /// <param name="propertyId">First property used in this expression.</param>
        /// <param name="otherPropertyId">Second property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchPropertyExpression PropertyGreaterThanOrEqual(SpcfBasicPropertyId propertyId, SpcfBasicPropertyId otherPropertyId)
        {
            return new SpcfMatchPropertyExpression(SpcfExpressionType.PropertyGreaterThanOrEqual, propertyId, otherPropertyId);
        }
        
        /// <summary>
        /// Build a Properties of the same class are Less Than Or Equal expression.
        /// </summary>
        /// <param name="propertyId">First property used in this expression.</param>
        /// <param name="otherPropertyId">Second property value used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfMatchPropertyExpression PropertyLessThanOrEqual(SpcfBasicPropertyId propertyId, SpcfBasicPropertyId otherPropertyId)
        {
            return new SpcfMatchPropertyExpression(SpcfExpressionType.PropertyLessThanOrEqual, propertyId, otherPropertyId);
        }

        /// <summary>
        /// Build a Between expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="lowValue">Low value used to denote the lowest value allowed in the expression range.</param>
        /// <param name="highValue">High value used to denote the highest value allowed in the expression range.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfBetweenExpression Between(SpcfBasicPropertyId propertyId, object lowValue, object highValue)
        {
            // Both bounds must be non-null; the SpcfBetweenExpression constructor checks them
            // after the base constructor checks the property id.
            return new SpcfBetweenExpression(propertyId, lowValue, highValue);
        }

        /// <summary>
        /// Build an In expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <param name="values">Array of values to be used in the In expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfInExpression In(SpcfBasicPropertyId propertyId, object[] values)
        {
            return new SpcfInExpression(propertyId, values);
        }

        /// <summary>
        /// Build an IsNull expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfPropertyExpression IsNull(SpcfBasicPropertyId propertyId)
        {
            return new SpcfPropertyExpression(SpcfExpressionType.IsNull, propertyId);
        }

        /// <summary>
        /// Build an IsNotNull expression.
        /// </summary>
        /// <param name="propertyId">Property Id used in this expression.</param>
        /// <returns>An instance of the created expression object.</returns>
        public static SpcfPropertyExpression IsNotNull(SpcfBasicPropertyId propertyId)
        {
            return new SpcfPropertyExpression(SpcfExpressionType.IsNotNull, propertyId);
        }

        /// <summary>
        /// Build an And expression with the given expressions.
        /// </summary>
        /// <param name="lhs">The left hand side expression of the And expression.</param>
        /// <param name="rhs">The right hand side expression of the And expression.</param>
        /// <returns>A combined And expression of the provided expressions.</returns>
        public static SpcfLogicalExpression And(ISpcfExpression lhs, ISpcfExpression rhs)
        {
            // lhs and rhs are passed on as given. This method adds no checks of its own.
            return new SpcfLogicalExpression(SpcfExpressionType.And, lhs, rhs);
        }

        /// <summary>
        /// Build an Or expression with the given expressions.
        /// </summary>
        /// <param name="lhs">The left hand side expression of the Or expression.</param>
        /// <param name="rhs">The right hand side expression of the Or expression.</param>
        /// <returns>A combined Or expression of the provided expressions.</returns>
        public static SpcfLogicalExpression Or(ISpcfExpression lhs, ISpcfExpression rhs)
        {
            return new SpcfLogicalExpression(SpcfExpressionType.Or, lhs, rhs);
        }

        /// <summary>
        /// Inverts the meanings of the given expression.
        /// </summary>
        /// <param name="rhs">The expression to be inverted.</param>
        /// <returns>An inverted version of the provided expressions.</returns>
        public static SpcfNotExpression Not(ISpcfExpression rhs)
        {
            // rhs is passed on as given. This method adds no checks of its own.
            return new SpcfNotExpression(rhs);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set once in the constructor and has no setter, so an expression's kind never changes.
        /// </summary>
        public SpcfExpressionType ExpressionType
        {
            get { return mExpressionType; }
        }

        #endregion
    }

    /// <summary>
    /// Base for expressions about a single property. PropertyId is null when the type-only
    /// constructor is used.
    /// </summary>
    public class SpcfPropertyExpression : SpcfExpression
    {
        #region Member Fields

        private SpcfBasicPropertyId mPropertyId;

        #endregion Member Fields


        #region Constructors

        internal SpcfPropertyExpression(SpcfExpressionType type, SpcfBasicPropertyId propertyId)
            : base(type)
        {
            // The id is checked before it is stored so that PropertyName can dereference it on
            // expressions built with this constructor.
            SpcfParamValidator.CheckIsNotNull(propertyId, "propertyId",
                0, 0,
                SpcfArchitectureModuleEnum.DataAccess.Id);

            mPropertyId = propertyId;
        }

        /// <summary>
        /// Constructor for Expression types that do not take a property.
        /// </summary>
        /// <param name="type">Expression type.</param>
        internal SpcfPropertyExpression(SpcfExpressionType type)
            : base(type)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null for expressions built with the type-only constructor.
        /// </summary>
        public SpcfBasicPropertyId PropertyId
        {
            get { return mPropertyId; }
        }

        public String PropertyName
        {
            get 
            {
                // On a null id this test is false and the else branch dereferences null. Only ask
                // for the name when a property id was given.
                if (mPropertyId is ISpcfBasicDynamicPropertyId)
                {
                    return ((ISpcfBasicDynamicPropertyId)mPropertyId).PropertyNameForQuery;
                } 
                else
                {
                    return mPropertyId.PropertyIdName;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// This expression implements the Expression interface, and takes a property id
    /// and a low & high value to be used in the Between expression.
    /// </summary>
    public sealed class SpcfBetweenExpression : SpcfPropertyExpression
    {
        #region Member Fields

        private object mLowValue;
        private object mHighValue;

        #endregion Member Fields


        #region Constructors

        /// <summary>
        /// The bounds are stored as passed, and low is not compared with high.
        /// </summary>
        internal SpcfBetweenExpression(SpcfBasicPropertyId propertyId, object lowValue, object highValue)
            : base(SpcfExpressionType.Between, propertyId)
        {
            SpcfParamValidator.CheckIsNotNull(lowValue, "lowValue",
                0, 0,
                SpcfArchitectureModuleEnum.DataAccess.Id);
            SpcfParamValidator.CheckIsNotNull(highValue, "highValue",
                0, 0,
                SpcfArchitectureModuleEnum.DataAccess.Id);

            mLowValue = lowValue;
            mHighValue = highValue;
        }

        #endregion

        #region Properties

        public object LowValue
        {
            // For dynamic property ids the stored bound is converted to the persisted type on
            // every read, while the stored value stays as passed. Other ids get the bound back
            // unchanged.
            get {
                if (PropertyId is ISpcfBasicDynamicPropertyId)
                {
                    return ((ISpcfBasicDynamicPropertyId)PropertyId).ConvertComparisonValueToActualPersistedType(mLowValue);
                }
                else
                {
                    return mLowValue;
                }
            }
        }

        public object HighValue
        {
            // Converted the same way as LowValue, on every read.
            get {
                if (PropertyId is ISpcfBasicDynamicPropertyId)
                {
                    return ((ISpcfBasicDynamicPropertyId)PropertyId).ConvertComparisonValueToActualPersistedType(mHighValue);
                }
                else
                {
                    return mHighValue;
                }
            }
        }

        #endregion
    }
}
