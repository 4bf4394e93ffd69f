namespace MATSDK
{
	/// <summary>
	/// Enum containing all of the available positions for a Simple Banner.
	/// </summary>
	public enum MATBannerPosition
	{
		/// <summary>
		/// Bottom-Center position.  
		/// </summary>
		BOTTOM_CENTER = 0,

		/// <summary>
		/// Top-Center position.
		/// </summary>
		TOP_CENTER = 1,
	}
}
