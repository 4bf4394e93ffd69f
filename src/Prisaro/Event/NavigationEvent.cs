/*
 * Carries navigation objectives for adding, removing or restoring an Objective, together with a
 * clearStack flag. The flag is true unless the three-argument constructor passes false. The
 * id-only constructor leaves objective null.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	using Prisaro.Model;

	public class NavigationEvent : MVCEvent
	{
		public static readonly int ADD_OBJECTIVE = EventIdProvider.GetNextId (typeof(NavigationEvent).Name + ".ADD_OBJECTIVE");
		public static readonly int REMOVE_OBJECTIVE = EventIdProvider.GetNextId (typeof(NavigationEvent).Name + ".REMOVE_OBJECTIVE");
		public static readonly int RESTORE_OBJECTIVE = EventIdProvider.GetNextId (typeof(NavigationEvent).Name + ".RESTORE_OBJECTIVE");

		private Objective _objective;
		public Objective objective {
			get {
				return _objective;
			}
		}

		private bool _clearStack = true;
		public bool clearStack {
			get {
				return _clearStack;
			}
		}

		/// <summary>
		/// Leaves objective null while clearStack stays true from its initializer.
		/// </summary>
		public NavigationEvent (int id) : base (id)
		{

		}

		/// <summary>
		/// Equivalent to the three-argument form with clearStack true.
		/// </summary>
		public NavigationEvent (int id, Objective objective) : base (id)
		{
			_objective = objective;
			_clearStack = true;
		}

		public NavigationEvent (int id, Objective objective, bool clearStack) : base (id)
		{
			_objective = objective;
			_clearStack = clearStack;
		}
	}
}
