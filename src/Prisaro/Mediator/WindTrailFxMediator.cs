using Ownion.Mediator;
using Prisaro.Service;
using UnityEngine;

namespace Prisaro.Mediator
{
	[RequireComponent(typeof(LineRenderer))]
	public class WindTrailFxMediator : AbstractMediator
	{
		[SerializeField]
		private float _duration = 2f;

		private WindTrailGroupFxMediator _group;
		private bool _updatePositions;
		private float _elapsedTime;
		private UpdateService _updateService;

		public WindTrailGroupFxMediator group
		{
			get { return _group; }
			set { _group = value; }
		}

		public LineRenderer lineRenderer
		{
			get { return GetComponent<LineRenderer>(); }
		}

		public bool updatePositions
		{
			get { return _updatePositions; }
			set { _updatePositions = value; }
		}

		public override void Initialize()
		{
			_updateService = GetService<UpdateService>();
			_updateService.updated.Bind(OnUpdate);
		}

		public override void Destroy()
		{
			if (_updateService != null)
			{
				_updateService.updated.Unbind(OnUpdate);
			}
		}

		public void SetActive(bool active)
		{
			_elapsedTime = 0f;
			gameObject.SetActive(active);
		}

		private void OnUpdate(float deltaTime)
		{
			if (!gameObject.activeSelf)
			{
				return;
			}
			_elapsedTime += deltaTime;
			if (_elapsedTime >= _duration)
			{
				_group.OnWindTrailEnded(this);
			}
		}
	}
}
