using System.Collections.Generic;

using Ownion.Event;

using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Event
{
	public class PowerUpEvent : MVCEvent
	{
		private List<PowerUpModel.POWER_UP_TYPE> _powerUpList;

		// Manage the power-up equip
		public static readonly int INITIALIZE 						= EventIdProvider.GetNextId("PowerUpEvent.INITIALIZE");
		//Used to change the power up with purchase potions
		public static readonly int CHANGE_POWER_UPS 				= EventIdProvider.GetNextId("PowerUpEvent.CHANGE_POWER_UPS");
        	// Used to change the power up using a bonus potion (for example)
		public static readonly int CHANGE_POWER_UPS_FOR_ACTIVITY 	= EventIdProvider.GetNextId("PowerUpEvent.CHANGE_POWER_UPS_FOR_ACTIVITY");
		public static readonly int RESTORE_POWER_UPS 				= EventIdProvider.GetNextId("PowerUpEvent.RESTORE_POWER_UPS");
		public static readonly int ACTIVATE_POWER_UP 				= EventIdProvider.GetNextId("PowerUpEvent.ACTIVATE_POWER_UP");
		public static readonly int DEACTIVATE_POWER_UP 				= EventIdProvider.GetNextId("PowerUpEvent.DEACTIVATE_POWER_UP");

		/// <summary>
		/// Settable after construction, unlike the other payloads in these events, so the list read
		/// later may not be the one passed in.
		/// </summary>
		public List<PowerUpModel.POWER_UP_TYPE> powerUpList
		{
			get { return _powerUpList; }
			set { _powerUpList = value; }
		}

		/// <summary>
		/// The list is stored by reference, so changes the sender makes to it show through the
		/// event. A null list stays null.
		/// </summary>
		public PowerUpEvent(int eventId, List<PowerUpModel.POWER_UP_TYPE> powerUpList)
			: base(eventId)
		{
			_powerUpList = powerUpList;
		}
	}
}
