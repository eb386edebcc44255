using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Subsystem.DataModel.Framework.Domainmodel;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{
    /// <summary>
    /// Defines a Criteria Order that can be added to a criteria.  When executed,
    /// the resulting list of items will be sorted based on this order.
    /// </summary>
    public class SpcfCriteriaOrder
    {
        #region Member Fields

        private SpcfBasicPropertyId mPropertyId;
        /// <summary>
        /// Defaults to true so the one-argument constructor gives an ascending order.
        /// </summary>
        private bool mAscending = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that must be called in order to obtain an instance of a SpcfCriteriaOrder
        /// </summary>
        /// <param name="propertyId">Property Id used for this criteria order.</param>
        /// <param name="ascending">Boolean denoting if this order will sort in ascending or decending order.</param>
        public SpcfCriteriaOrder(SpcfBasicPropertyId propertyId, bool ascending)
        {
            SpcfParamValidator.CheckIsNotNull(
                    propertyId, "propertyId",
                    0, 0,
                    SpcfArchitectureModuleEnum.DataAccess.Id);

            mPropertyId = propertyId;
            mAscending = ascending;
        }

        /// <summary>
        /// Constructor that defaults to ascending order.
        /// </summary>
        /// <param name="propertyId">Property Id used for this criteria order.</param>
        public SpcfCriteriaOrder(SpcfBasicPropertyId propertyId)
        {
            SpcfParamValidator.CheckIsNotNull(
                    propertyId, "propertyId",
                    0, 0,
                    SpcfArchitectureModuleEnum.DataAccess.Id);
            
            mPropertyId = propertyId;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Indicates whether or not this order is ascending.
        /// </summary>
        /// <returns>Is order ascending boolean.</returns>
        public virtual bool IsAscending()
        {
            return mAscending;
        }

        #endregion

        #region Properties

        public virtual SpcfBasicPropertyId PropertyId
        {
            get { return mPropertyId; }
        }

        /// <summary>
        /// Dynamic property ids supply a separate name for use in queries, and all other ids use
        /// PropertyIdName. Both constructors reject a null id, so the else branch always has an
        /// object.
        /// </summary>
        public String PropertyName
        {
            get 
            {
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
}
