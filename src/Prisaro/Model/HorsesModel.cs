using System;
using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The player's horses and the one ridden; currentHorseChanged tells a change of the ridden horse,
	/// newHorseObtained each horse the player gets.
	/// </summary>
	public class HorsesModel : AbstractStateModel
	{
		private List<Horse> _horses = new List<Horse>();
		private uint _currentHorseId;
		private Signal<Horse> _currentHorseChanged = new Signal<Horse>();
		private Signal<Horse> _newHorseObtained = new Signal<Horse>();

		public List<Horse> horses
		{
			get { return _horses; }
		}

		public uint currentHorseId
		{
			get { return _currentHorseId; }
			set
			{
				_currentHorseId = value;
				_currentHorseChanged.Execute(GetCurrentHorse());
			}
		}

		public Signal<Horse> currentHorseChanged
		{
			get { return _currentHorseChanged; }
		}

		public Signal<Horse> newHorseObtained
		{
			get { return _newHorseObtained; }
		}

		/// <summary>The ridden horse, or null.</summary>
		public Horse GetCurrentHorse()
		{
			return _horses.Find(delegate(Horse horse) { return horse.id == _currentHorseId; });
		}

		public int GetHorsesCount()
		{
			return _horses.Count;
		}

		public void BindNewHorseObtainedCallback(Action<Horse> callback)
		{
			_newHorseObtained.Bind(callback);
		}

		public override void Destroy()
		{
			base.Destroy();
			_currentHorseChanged.Dispose();
			_newHorseObtained.Dispose();
		}
	}
}
