/*
 * Declares the integer event ids for player actions: turning, looking, stopping and freezing,
 * setting the agent and angle, braking, prancing forward and back, fear refusals, speed changes,
 * stat updates, wheedling, switching horses, U-turns, exhaustion and jump rewards. The class has
 * no payload and does not derive from MVCEvent, so it only groups constants. Most actions come as
 * start and end pairs. Static initializers run in textual order on the class's first use, which
 * fixes every id at that point.
 */
namespace Prisaro.Event
{
	using UnityEngine.EventSystems;

	using Ownion.Event;

	using Prisaro.Type;
	using Prisaro.Model;
	using Prisaro.Model.Interface;

	public class PlayerEvent
	{
		/// <summary>
		/// Basic movement commands, each a single id with no end counterpart.
		/// </summary>
		public static readonly int TURN = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".TURN");
		public static readonly int LOOKAT = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".LOOKAT");
		public static readonly int STOP = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".STOP");
		public static readonly int FREEZE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".FREEZE");

		/// <summary>
		/// Agent and angle setters.
		/// </summary>
		public static readonly int SET_AGENT = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".SET_AGENT");
		public static readonly int SET_ANGLE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".SET_ANGLE");

		/// <summary>
		/// Two ways to begin braking, normal and full, share the single END_BRAKE id for finishing.
		/// </summary>
		public static readonly int START_BRAKE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".START_BRAKE");
		public static readonly int START_BRAKE_FULL = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".START_BRAKE_FULL");
		public static readonly int END_BRAKE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".END_BRAKE");

		/// <summary>
		/// Prancing forward and prancing back each have their own start and end ids.
		/// </summary>
		public static readonly int START_PRANCING = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".START_PRANCING");
		public static readonly int END_PRANCING = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".END_PRANCING");
		public static readonly int START_PRANCING_BACK = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".START_PRANCING_BACK");
		public static readonly int END_PRANCING_BACK = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".END_PRANCING_BACK");

		/// <summary>
		/// Start and end of a refusal caused by fear.
		/// </summary>
		public static readonly int START_REFUSE_FEAR = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".START_REFUSE_FEAR");
		public static readonly int END_REFUSE_FEAR = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".END_REFUSE_FEAR");

		/// <summary>
		/// Speed changes in steps up or down, or set directly.
		/// </summary>
		public static readonly int ACCELERATE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".ACCELERATE");
		public static readonly int DECELERATE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".DECELERATE");
		public static readonly int SET_SPEED = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".SET_SPEED");

		/// <summary>
		/// Stat update id followed by the wheedle start and end pair.
		/// </summary>
		public static readonly int UPDATE_STATS = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".UPDATE_STATS");
		public static readonly int START_WHEEDLE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".STATE_WHEEDLE");
		public static readonly int END_WHEEDLE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".END_WHEEDLE");

		/// <summary>
		/// Separate ids for switching the horse in the paddock and the current horse.
		/// </summary>
		public static readonly int SWITCH_PADDOCK_HORSE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".SWITCH_PADDOCK_HORSE");
		public static readonly int SWITCH_CURRENT_HORSE = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".SWITCH_CURRENT_HORSE");

		public static readonly int U_TURN = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".U_TURN");

		public static readonly int EXHAUST = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".EXHAUST");
		
		/// <summary>
		/// Jump reward ids, one for the reward itself and one for its initialization.
		/// </summary>
		public static readonly int JUMP_REWARD = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".JUMP_REWARD");
		
		public static readonly int JUMP_REWARD_INITIALIZATION = EventIdProvider.GetNextId (typeof(PlayerEvent).Name + ".JUMP_REWARD_INITIALIZATION");
	}
}
