namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection
{
	/// <summary>
	/// A value in a tagged-value collection, with its tags and whether it is
	/// the collection's default value.
	/// </summary>
	/// <typeparam name="T">The type of the object being tagged.</typeparam>
	public class SpcfTaggedValue<T> : ISpcfTaggedValue<T>
	{
		private T mValue;
		private ISpcfDataSet<string> mTags;
		private bool mDefaultValue;

		public SpcfTaggedValue(T value)
		{
			mValue = value;
			// The tag set starts empty. Tags hands out this same set, so later AddTag and
			// RemoveTag calls show through it.
			mTags = SpcfDataSetFactory.CreateInstance<string>();
		}

		public bool IsDefaultValue()
		{
			return mDefaultValue;
		}

		/// <summary>
		/// Write-only. The flag is read through IsDefaultValue and starts as false.
		/// </summary>
		public bool DefaultValue
		{
			set
			{
				mDefaultValue = value;
			}
		}

		public T Value
		{
			get
			{
				return mValue;
			}
		}

		public ISpcfUnmodifiableDataSet<string> Tags
		{
			get
			{
				return mTags;
			}
		}

		public void AddTag(string tag)
		{
			mTags.Add(tag);
		}

		//returns false if the value did not have the tag
		public bool RemoveTag(string tag)
		{
			return mTags.Remove(tag);
		}
	}
}
