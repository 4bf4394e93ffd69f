using System;
using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Interface;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	public class HorsesModel : AbstractStateModel, IHorseModel
	{
		#region Constants
		public static readonly int PADDOCK_CAPACITY = 10;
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

		public Signal<bool> stableUpdated
		{
			get { return _stableUpdated; }
		}

		public Signal<bool> horseDisguisedChanged
		{
			get { return _horseDisguisedChanged; }
		}
		#endregion

		#region Filling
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

		public Horse GetNextPaddockHorse()
		{
			return GetPaddockHorse(1);
		}

		public Horse GetPreviousPaddockHorse()
		{
			return GetPaddockHorse(-1);
		}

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
