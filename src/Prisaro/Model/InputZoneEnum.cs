namespace Prisaro.Model
{
	/// <summary>
	/// The game's input zones that others look up in the input model (quests watch and lock them): the camera's,
	/// the map's, the paddock's horse swipe, the store's page swipe.
	/// </summary>
	public enum InputZoneEnum
	{
		CAMERA,
		MAP,
		PADDOCK,
		STORE
	}
}
