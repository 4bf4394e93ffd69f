using System;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The paddock of another player being visited: paddockVisited tells the visited player's id, the paddock
	/// horse's change is told to the callbacks bound to it.
	/// </summary>
	public class VisitingPaddockModel : IModel
	{
		private Signal<int> _paddockVisited = new Signal<int>();
		private Signal<Horse> _paddockHorseChanged = new Signal<Horse>();

		public Signal<int> paddockVisited
		{
			get { return _paddockVisited; }
		}

		public void BindPaddockHorseChangedCallback(Action<Horse> callback)
		{
			_paddockHorseChanged.Bind(callback);
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_paddockVisited.Dispose();
			_paddockHorseChanged.Dispose();
		}
	}
}
