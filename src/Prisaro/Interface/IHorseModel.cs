using System;
using System.Collections.Generic;
using Prisaro.Type;

namespace Prisaro.Interface
{
	public interface IHorseModel
	{
		bool isVisitingScene { get; }

		Horse GetCurrentHorse();
		Horse GetCurrentPaddockHorse();
		Horse GetFirstVisibleHorse();
		Horse GetNextPaddockHorse();
		Horse GetPreviousPaddockHorse();
		List<Horse> GetPaddockHorses();
		List<Horse> GetStableHorses();
		bool HasReachMaximumHorseCount();
		bool IsPaddockHorseEqualsCurrentHorse();

		void BindHorseChangedCallback(Action<Horse> callback);
		void UnbindHorseChangedCallback(Action<Horse> callback);
		void BindPaddockHorseChangedCallback(Action<Horse> callback);
		void UnbindPaddockHorseChangedCallback(Action<Horse> callback);
		void BindNewHorseObtainedCallback(Action<Horse> callback);
		void UnbindNewHorseObtainedCallback(Action<Horse> callback);
	}
}
