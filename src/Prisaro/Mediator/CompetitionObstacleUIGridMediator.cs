/*
 * In a competition map, builds one UI cell per loaded obstacle and updates them as obstacles
 * activate. Cells start at half scale, and the next obstacle to play is shown at full scale with
 * its number. Each activation sets the current obstacle's result, marks any skipped obstacles
 * before it as failed, and moves the highlight to the following cell.
 */
using UnityEngine;
using Ownion.Mediator;
using Prisaro.Model;
using System.Collections.Generic;

namespace Prisaro.Mediator
{
	public class CompetitionObstacleUIGridMediator : AbstractMediator 
	{
		private MapModel _mapModel;
		private ObstacleModel _obstacleModel;

		[SerializeField]
		private GameObject _obstacleUICellPrefab;
		[SerializeField]
		private GameObject _container;

		private int _currentObstacleIndex = 0;
		private List<CompetitionObstacleUICellView> _obstacleUICellViews;

		public override void Initialize ()
		{
			_mapModel = GetModel<MapModel>() as MapModel;
			_obstacleModel = GetModel<ObstacleModel>() as ObstacleModel;

			_obstacleUICellViews = new List<CompetitionObstacleUICellView>();

			if (_obstacleModel != null && _mapModel.IsCurrentMapACompetition() == true)
			{
				_container.SetActive(true);
				// If obstacles are already loaded, the cells are built now; otherwise they are
				// built on the loaded signal.
				if (_obstacleModel.obstacleMediators != null)
				{
					ObstaclesLoaderHandler(true);
				}
				else
				{
					_obstacleModel.obstaclesLoaded.Bind(ObstaclesLoaderHandler);
				}

				_obstacleModel.obstacleActivatedSignal.Bind(ObstacleActivatedHandler);
			}
		}

		void ObstaclesLoaderHandler(bool a)
		{
			for (int i = 0; i < _obstacleModel.obstacleMediators.Count; ++i)
			{
				GameObject go = GameObject.Instantiate(_obstacleUICellPrefab) as GameObject;
				go.transform.SetParent(_container.transform);
				go.transform.localScale = Vector3.one * 0.5f;
				CompetitionObstacleUICellView cell = go.GetComponent<CompetitionObstacleUICellView>();
				_obstacleUICellViews.Add(cell);
			}

			if (_obstacleModel.obstacleMediators.Count > 0)
			{
				_obstacleUICellViews[0].SetNumber(1);
				_obstacleUICellViews[0].transform.localScale = Vector3.one;
			}
		}

		void ObstacleActivatedHandler(bool succeed)
		{
			// Suppose the last index was 1 and obstacle 3 succeeds. Cells 1 and 2 are set failed,
			// cell 3 is set succeeded, and cell 4 becomes the next one, numbered 5.
			int index = _obstacleModel.obstacleMediators.IndexOf(_obstacleModel.current);
			if (index != _currentObstacleIndex)
			{
				for (int i = _currentObstacleIndex; i < index; ++i)
				{
					_obstacleUICellViews[i].SetSuccess(false);
					_obstacleUICellViews[i].SetNumber(i + 1);
					_obstacleUICellViews[i].transform.localScale = Vector3.one;
				}
			}

			_obstacleUICellViews[index].SetSuccess(succeed);
			_obstacleUICellViews[index].SetNumber(index + 1);
			_obstacleUICellViews[index].transform.localScale = Vector3.one;

			_currentObstacleIndex = index + 1;

			// After the last obstacle there is no next cell to highlight.
			if (_currentObstacleIndex < _obstacleUICellViews.Count)
			{
				_obstacleUICellViews[_currentObstacleIndex].SetNumber(_currentObstacleIndex + 1);
				_obstacleUICellViews[_currentObstacleIndex].transform.localScale = Vector3.one;
			}
		}
	}
}
