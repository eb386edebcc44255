/*
 * Keeps an ordered list of property ids that callers extend, trim and read through Segments.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query
{

	using Intuit.Spc.Foundations.Portability;
	using Intuit.Spc.Foundations.Portability.Collections;

	using SpcfBasicPropertyId = Intuit.Spc.Foundations.Subsystem.DataAccess.Util.SpcfBasicPropertyId;

	public class SpcfPath
	{
		/// <summary>
		/// Each instance starts with its own empty list, made by the SpcfArrayList factory.
		/// </summary>
		private SpcfList<SpcfBasicPropertyId> mSegments = SpcfArrayList<object>.CreateInstance<SpcfBasicPropertyId>();

		public SpcfPath()
		{
		}

		/// <summary>
		/// AddAll appends in order; the list itself must be non-null, but its entries are not
		/// checked one by one.
		/// </summary>
		public void AddSegments(SpcfList<SpcfBasicPropertyId> segments)
		{
			SpcfParamValidator.CheckIsNotNull(segments, "segments", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			mSegments.AddAll(segments);
		}

		public void AddSegment(SpcfBasicPropertyId segment)
		{
			SpcfParamValidator.CheckIsNotNull(segment, "segment", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			mSegments.Add(segment);
		}

		public void RemoveSegment(SpcfBasicPropertyId segment)
		{
			SpcfParamValidator.CheckIsNotNull(segment, "segment", 0, 0, SpcfArchitectureModuleEnum.DataAccess.Id);
			mSegments.Remove(segment);
		}

		/// <summary>
		/// Returns the live list, so changes made through it bypass the null checks in the methods
		/// above.
		/// </summary>
		public SpcfList<SpcfBasicPropertyId> Segments
		{
			get
			{
				return mSegments;
			}
		}
	}

}
