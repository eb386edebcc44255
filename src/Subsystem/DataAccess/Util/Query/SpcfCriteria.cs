namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{
    using System;
	using Intuit.Spc.Foundations.Portability;
    using Intuit.Spc.Foundations.Portability.Collections;
    using Intuit.Spc.Foundations.Subsystem.DataModel.Framework.Domainmodel;

    /// <summary>
    /// Holds the expressions, sort orders and paths for a query over one class, plus an optional
    /// row range where -1 means no bound.
    /// </summary>
    public class SpcfCriteria : ISpcfCriteria
    {
        private SpcfList<ISpcfExpression> mExpressions;
        private SpcfList<SpcfCriteriaOrder> mOrders;
        private SpcfList<SpcfPath> mPaths;
        private System.Type mClass;

        /// <summary>
        /// -1 means no bound. These fields are internal, so assembly code that writes them directly
        /// skips the property checks and must keep the same rule: first result -1 or at least 0,
        /// max results -1 or at least 1.
        /// </summary>
        internal int mFirstResult = -1;
        internal int mMaxResults = -1;

        /// <summary>
        /// Constructor that must be called to obtain an instance of a SpcfCriteria. Using a provided class type,
        /// criteria will be built to retrieve instances of that class.
        /// </summary>
        /// <param name="criteriaClass">The type of class this criteria should be used to retrive.</param>
        public SpcfCriteria(System.Type criteriaClass)
        {
            // The class is set only here and has no setter, so one criteria always targets one
            // type.
            SpcfParamValidator.CheckIsNotNull(criteriaClass, "criteriaClass", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

            this.mClass = criteriaClass;

            // All three lists start empty, so a new criteria has no expressions, orders or paths
            // until some are added.
            this.mExpressions = SpcfArrayList<object>.CreateInstance<ISpcfExpression>();
            this.mOrders = SpcfArrayList<object>.CreateInstance<SpcfCriteriaOrder>();
            this.mPaths = SpcfArrayList<object>.CreateInstance<SpcfPath>();
        }

        #region SpcfCriteria Methods

        /// <summary>
        /// Adds a list of expressions to the set of ands for the criteria.
        /// </summary>
        /// <param name="expressions">The list of expressions to be added to the ands.</param>
        public virtual void AddExpressions(SpcfList<ISpcfExpression> expressions)
        {
            SpcfParamValidator.CheckIsNotNull(expressions, "expressions", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

            // Every element is checked before AddAll, so a null anywhere in the list is reported
            // before any part of the list is added.
            ISpcfIterator<ISpcfExpression> iter = expressions.Iterator;

            while (iter.HasNext())
            {
                SpcfParamValidator.CheckIsNotNull(iter.Next(), "expression", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            }

            mExpressions.AddAll(expressions);
        }

        /// <summary>
        /// Adds a given expression to the set of ands for the criteria.
        /// </summary>
        /// <param name="expression">The expressions to be added.</param>
        public virtual void AddExpression(ISpcfExpression expression)
        {
            SpcfParamValidator.CheckIsNotNull(expression, "expression", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

            mExpressions.Add(expression);
        }

        /// <summary>
        /// Removes a given expression to the set of ands for the criteria.
        /// </summary>
        /// <param name="expression">The expression to be removed.</param>
        public virtual void RemoveExpression(ISpcfExpression expression)
        {
            SpcfParamValidator.CheckIsNotNull(expression, "expression", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

            mExpressions.Remove(expression);
        }

        /// <summary>
        /// Adds a list of criteria orders to this criteria.
        /// </summary>
        /// <param name="orders">The orders to be added to the criteria.</param>
        public virtual void AddOrders(SpcfList<SpcfCriteriaOrder> orders)
        {
            SpcfParamValidator.CheckIsNotNull(orders, "orders", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

            // Same order as AddExpressions: check every element, then add them all.
            ISpcfIterator<SpcfCriteriaOrder> iter = orders.Iterator;
            while (iter.HasNext())
            {
                SpcfParamValidator.CheckIsNotNull(iter.Next(), "order", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            }

            mOrders.AddAll(orders);
        }

        /// <summary>
        /// Adds a given order to the criteria.
        /// </summary>
        /// <param name="order">An order to add to the criteria.</param>
        public virtual void AddOrder(SpcfCriteriaOrder order)
        {
            SpcfParamValidator.CheckIsNotNull(order, "order", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

            mOrders.Add(order);
        }

        /// <summary>
        /// Removes a given order from the criteria.
        /// </summary>
        /// <param name="order">An order to be removed from the criteria.</param>
        public virtual void RemoveOrder(SpcfCriteriaOrder order)
        {
            SpcfParamValidator.CheckIsNotNull(order, "order", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

            mOrders.Remove(order);
        }

        /// <summary>
        /// Adds a list of paths to this criteria.
        /// </summary>
        /// <param name="paths">The paths to be added to the criteria.</param>
        public virtual void AddPaths(SpcfList<SpcfPath> paths)
        {
            SpcfParamValidator.CheckIsNotNull(paths, "paths", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);

            // Same order as AddExpressions: check every element, then add them all.
            ISpcfIterator<SpcfPath> iter = paths.Iterator;
            while (iter.HasNext())
            {
                SpcfParamValidator.CheckIsNotNull(iter.Next(), "path", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            }

            mPaths.AddAll(paths);
        }

        /// <summary>
        /// Adds a given path to the criteria.
        /// </summary>
        /// <param name="path">A path to add to the criteria.</param>
        public virtual void AddPath(SpcfPath path)
        {
            SpcfParamValidator.CheckIsNotNull(path, "path", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            
            mPaths.Add(path);
        }

        /// <summary>
        /// Removes a given path to the criteria.
        /// </summary>
        /// <param name="path">A path to be removed from the criteria.</param>
        public virtual void RemovePath(SpcfPath path)
        {
            SpcfParamValidator.CheckIsNotNull(path, "path", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
            
            mPaths.Remove(path);
        }

        /// <summary>
        /// Adds a row range to the critera
        /// </summary>
        public virtual void AddRange(int firstResult, int maxResults)
        {
            // FirstResult is assigned before MaxResults. If maxResults is rejected, the new first
            // result is already stored: AddRange(10, 0) leaves FirstResult at 10 and MaxResults as
            // it was.
            FirstResult = firstResult;
            MaxResults = maxResults;
        }

        /// <summary>
        /// Removes the row range from the critera
        /// </summary>
        public virtual void RemoveRange()
        {
            // Writes the fields directly; -1 would pass both property checks anyway.
            mFirstResult = -1;
            mMaxResults = -1;
        }

        #endregion SpcfCriteria Methods

        #region SpcfCriteria Properties

        /// <summary>
        /// The type of class this criteria should be used to retrive.
        /// </summary>
        public System.Type CriteriaClass
        {
            get { return mClass; }
        }

        /// <summary>
        /// Expressions to be evaluated by this criteria.
        /// </summary>
        public virtual SpcfList<ISpcfExpression> Expressions
        {
            // Returns the criteria's own list, not a copy, so changes made through it change the
            // criteria and do not pass the null checks in the Add methods.
            get { return mExpressions; }
        }

        /// <summary>
        /// Orders to be used by this criteria.
        /// </summary>
        public virtual SpcfList<SpcfCriteriaOrder> Orders
        {
            get { return mOrders; }
        }

        /// <summary>
        /// Paths to be used by this criteria.
        /// </summary>
        public virtual SpcfList<SpcfPath> Paths
        {
            get { return mPaths; }
        }

        public virtual int FirstResult
        {
            get
            {
                return mFirstResult;
            }
            set
            {
                // -1 is the only value allowed below zero. For example, 0 starts at the first row,
                // -1 clears the start and -2 throws.
                if (value < 0 && value != -1)
                {
                    throw new SpcfIllegalArgumentException("Cannot set First Result less than 0 unless it is set to -1"
                        , 0, 0
                        ,SpcfArchitectureModuleEnum.DataAccess.Id
                        );
                }

                mFirstResult = value;
            }
        } 

        public virtual int MaxResults
        {
            get
            {
                return mMaxResults;
            }
            set
            {
                // Zero is rejected along with other values below 1. For example, 5 is kept, -1
                // clears the limit, and 0 or -3 throws.
                if (value < 1 && value != -1)
                {
                    throw new SpcfIllegalArgumentException("Cannot set Max Results less than 1 unless it is set to -1"
                        , 0, 0
                        , SpcfArchitectureModuleEnum.DataAccess.Id
                    );
                }

                mMaxResults = value;
            }
        }
        #endregion SpcfCriteria Properties
    }
}
