using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Mediator;
using Signal;

namespace Prisaro.Model
{
	public class ObstacleModel : IModel
	{
		private List<ObstacleMediator> _obstacleMediators;
		private ObstacleMediator _current;
		private List<ObstacleMediator> _broken = new List<ObstacleMediator>();
		private List<ObstacleMediator> _disabled = new List<ObstacleMediator>();
		private Signal<bool> _obstaclesLoaded = new Signal<bool>();
		private Signal<bool> _obstacleActivatedSignal = new Signal<bool>();

		public List<ObstacleMediator> obstacleMediators
		{
			get { return _obstacleMediators; }
		}

		public ObstacleMediator current
		{
			get { return _current; }
			set { _current = value; }
		}

		public Signal<bool> obstaclesLoaded
		{
			get { return _obstaclesLoaded; }
		}

		public Signal<bool> obstacleActivatedSignal
		{
			get { return _obstacleActivatedSignal; }
		}

		public void AddObstacles(List<ObstacleMediator> obstacles)
		{
			if (_obstacleMediators == null)
			{
				_obstacleMediators = new List<ObstacleMediator>();
			}
			foreach (ObstacleMediator obstacle in obstacles)
			{
				if (!_obstacleMediators.Contains(obstacle))
				{
					_obstacleMediators.Add(obstacle);
				}
			}
			_obstaclesLoaded.Execute(true);
		}

		public void RemoveObstacles(List<ObstacleMediator> obstacles)
		{
			if (_obstacleMediators == null)
			{
				return;
			}
			foreach (ObstacleMediator obstacle in obstacles)
			{
				_obstacleMediators.Remove(obstacle);
				_broken.Remove(obstacle);
				_disabled.Remove(obstacle);
				if (_current == obstacle)
				{
					_current = null;
				}
			}
		}

		public bool IsDisabled(ObstacleMediator obstacle)
		{
			return _disabled.Contains(obstacle);
		}

		public void BreakCurrent()
		{
			if (_current != null && !_broken.Contains(_current))
			{
				_broken.Add(_current);
			}
		}

		public void DisableCurrent()
		{
			if (_current == null || _disabled.Contains(_current))
			{
				return;
			}
			_disabled.Add(_current);
			_obstacleActivatedSignal.Execute(!_broken.Contains(_current));
		}

		public void Reset()
		{
			_obstacleMediators = null;
			_current = null;
			_broken.Clear();
			_disabled.Clear();
		}

		public void Destroy()
		{
			Reset();
			_obstaclesLoaded.Dispose();
			_obstacleActivatedSignal.Dispose();
		}
	}
}
