using System;
using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Interface;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The player's horses, by id: the one ridden (current horse), the one looked at in the paddock (current
	/// paddock horse), the paddock (up to PADDOCK_CAPACITY horses) and the stable. READY once filled from the
	/// server's data; signals tell a new ridden or paddock horse, a horse obtained, the stable changed, a horse
	/// disguised by a quest.
	/// </summary>
	public class HorsesModel : AbstractStateModel, IHorseModel
	{
		#region Constants
		/// <summary>Horses the paddock holds; the others wait in the stable.</summary>
		public static readonly int PADDOCK_CAPACITY = 10;
		/// <summary>Horses a player can own, paddock and stable together.</summary>
		public static readonly int MAX_HORSE_COUNT = 20;
		#endregion

		#region Fields
		private Dictionary<uint, Horse> _horses = new Dictionary<uint, Horse>();
		private uint _currentHorseId;
		private uint _currentPaddockHorseId;

		private Signal<Horse> _currentHorseChanged = new Signal<Horse>();
		private Signal<Horse> _currentPaddockHorseChanged = new Signal<Horse>();
		private Signal<Horse> _newHorseObtained = new Signal<Horse>();
		private Signal<bool> _stableUpdated = new Signal<bool>();
		private Signal<bool> _horseDisguisedChanged = new Signal<bool>();
		#endregion

		#region Properties
		public Dictionary<uint, Horse> horses
		{
			get { return _horses; }
		}

		/// <summary>The ridden horse; a change raises currentHorseChanged.</summary>
		public uint currentHorseId
		{
			get { return _currentHorseId; }
			set
			{
				if (_currentHorseId != value)
				{
					_currentHorseId = value;
					_currentHorseChanged.Execute(GetCurrentHorse());
				}
			}
		}

		/// <summary>The horse looked at in the paddock; a change raises the paddock horse callbacks.</summary>
		public uint currentPaddockHorseId
		{
			get { return _currentPaddockHorseId; }
			set
			{
				if (_currentPaddockHorseId != value)
				{
					_currentPaddockHorseId = value;
					_currentPaddockHorseChanged.Execute(GetCurrentPaddockHorse());
				}
			}
		}

		/// <summary>The player's own horses: never a visited paddock.</summary>
		public virtual bool isVisitingScene
		{
			get { return false; }
		}

		public Signal<Horse> currentHorseChanged
		{
			get { return _currentHorseChanged; }
		}

		public Signal<Horse> newHorseObtained
		{
			get { return _newHorseObtained; }
		}

		/// <summary>Raised when horses moved between the paddock and the stable.</summary>
		public Signal<bool> stableUpdated
		{
			get { return _stableUpdated; }
		}

		/// <summary>Raised when a quest disguises the ridden horse (true) or gives it back (false).</summary>
		public Signal<bool> horseDisguisedChanged
		{
			get { return _horseDisguisedChanged; }
		}
		#endregion

		#region Filling
		/// <summary>Holds these horses, rides the one of currentHorseId and looks at it in the paddock.</summary>
		public void Initialize(List<Horse> horses, uint currentHorseId)
		{
			_horses.Clear();
			for (int i = 0; i < horses.Count; i++)
			{
				_horses[horses[i].id] = horses[i];
			}
			_currentHorseId = currentHorseId;
			_currentPaddockHorseId = _currentHorseId;
			state = ModelState.READY;
		}

		/// <summary>A horse obtained: in the paddock if it has room, else in the stable; raises newHorseObtained.</summary>
		public void AddHorse(Horse horse)
		{
			horse.isInPaddock = GetPaddockHorses().Count < PADDOCK_CAPACITY;
			_horses[horse.id] = horse;
			_newHorseObtained.Execute(horse);
		}
		#endregion

		#region Getters
		public Horse GetHorseById(uint horseId)
		{
			Horse horse;
			_horses.TryGetValue(horseId, out horse);
			return horse;
		}

		public Horse GetCurrentHorse()
		{
			return GetHorseById(_currentHorseId);
		}

		public Horse GetCurrentPaddockHorse()
		{
			return GetHorseById(_currentPaddockHorseId);
		}

		/// <summary>The horse a scene shows first: the one looked at in the paddock.</summary>
		public Horse GetFirstVisibleHorse()
		{
			return GetCurrentPaddockHorse();
		}

		public List<Horse> GetHorses()
		{
			return new List<Horse>(_horses.Values);
		}

		public int GetHorsesCount()
		{
			return _horses.Count;
		}

		public List<Horse> GetPaddockHorses()
		{
			return GetHorses(true);
		}

		public List<Horse> GetStableHorses()
		{
			return GetHorses(false);
		}

		/// <summary>The paddock horse after the one looked at (the first after the last).</summary>
		public Horse GetNextPaddockHorse()
		{
			return GetPaddockHorse(1);
		}

		/// <summary>The paddock horse before the one looked at (the last before the first).</summary>
		public Horse GetPreviousPaddockHorse()
		{
			return GetPaddockHorse(-1);
		}

		/// <summary>
		/// A horse to ride instead of the ridden one: the first other horse not in training, from the paddock
		/// first, else the ridden one.
		/// </summary>
		public Horse GetNewHorseToRide()
		{
			List<Horse> candidates = GetPaddockHorses();
			candidates.AddRange(GetStableHorses());
			for (int i = 0; i < candidates.Count; i++)
			{
				if (candidates[i].id != _currentHorseId && !candidates[i].isInTraining)
				{
					return candidates[i];
				}
			}
			return GetCurrentHorse();
		}

		public bool HasReachMaximumHorseCount()
		{
			return _horses.Count >= MAX_HORSE_COUNT;
		}

		public bool IsPaddockHorseEqualsCurrentHorse()
		{
			return _currentPaddockHorseId == _currentHorseId;
		}

		private List<Horse> GetHorses(bool inPaddock)
		{
			List<Horse> horses = new List<Horse>();
			foreach (Horse horse in _horses.Values)
			{
				if (horse.isInPaddock == inPaddock)
				{
					horses.Add(horse);
				}
			}
			return horses;
		}

		private Horse GetPaddockHorse(int offset)
		{
			List<Horse> paddockHorses = GetPaddockHorses();
			int index = paddockHorses.IndexOf(GetCurrentPaddockHorse());
			return paddockHorses[(index + offset + paddockHorses.Count) % paddockHorses.Count];
		}
		#endregion

		#region Callbacks
		public void BindHorseChangedCallback(Action<Horse> callback)
		{
			_currentHorseChanged.Bind(callback);
		}

		public void UnbindHorseChangedCallback(Action<Horse> callback)
		{
			_currentHorseChanged.Unbind(callback);
		}

		public void BindPaddockHorseChangedCallback(Action<Horse> callback)
		{
			_currentPaddockHorseChanged.Bind(callback);
		}

		public void UnbindPaddockHorseChangedCallback(Action<Horse> callback)
		{
			_currentPaddockHorseChanged.Unbind(callback);
		}

		public void BindNewHorseObtainedCallback(Action<Horse> callback)
		{
			_newHorseObtained.Bind(callback);
		}

		public void UnbindNewHorseObtainedCallback(Action<Horse> callback)
		{
			_newHorseObtained.Unbind(callback);
		}
		#endregion

		public override void Destroy()
		{
			base.Destroy();
			_currentHorseChanged.Dispose();
			_currentPaddockHorseChanged.Dispose();
			_newHorseObtained.Dispose();
			_stableUpdated.Dispose();
			_horseDisguisedChanged.Dispose();
		}
	}
}
