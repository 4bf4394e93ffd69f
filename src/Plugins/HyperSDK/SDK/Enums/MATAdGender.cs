namespace MATSDK
{
	/// <summary>
	/// Enum containing gender values for Apps and Users.
	/// </summary>
	public enum MATAdGender
	{
		/// <summary>
		/// Unknown gender value.
		/// </summary>
		UNKNOWN = 0,

		/// <summary>
		/// Male gender value.
		/// </summary>
		MALE = 1,

		/// <summary>
		/// Female gender value.
		/// </summary>
		FEMALE = 2,  
	}
}
