using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// Untyped view of a map: iteration yields object pairs, so callers cast keys and values
	/// themselves; typed access is on ISpcfUnmodifiableDataMap.
	/// </summary>
	public interface ISpcfNonGenericDataMap : ISpcfDataCollection
	{

		//returns the key and the value of items in the map
		ISpcfIterator<SpcfPair<object, object>> ObjectIterator { get;  }

        /// <summary>
        /// See the ISpcfDataCollection interface for when and how to use this.
        /// </summary>
        [Obsolete("Use SpcfPortType.Equals(that) instead.")]
        System.Type TypeOfTKey { get; }
        
        
        /// <summary>
        /// See the ISpcfDataCollection interface for when and how to use this.
        /// </summary>
        [Obsolete("Use SpcfPortType.Equals(that) instead.")]
        System.Type TypeOfTVal { get; }
	}
}
