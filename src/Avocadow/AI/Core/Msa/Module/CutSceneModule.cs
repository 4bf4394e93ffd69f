using Avocadow.Type;
using Signal;

namespace Avocadow.AI.Core.Msa.Module
{
	public class CutSceneModule : AbstractModule
	{
		private CutScene _cutScene;
		private float _time;
		private bool _playing;
		private Signal<CutSceneModule> _cutSceneStarted = new Signal<CutSceneModule>();
		private Signal<CutSceneModule> _cutSceneTerminate = new Signal<CutSceneModule>();

		public CutSceneModule(CutScene cutScene)
		{
			_cutScene = cutScene;
		}

		public CutScene cutScene
		{
			get { return _cutScene; }
		}

		public float time
		{
			get { return _time; }
		}

		public bool playing
		{
			get { return _playing; }
		}

		public Signal<CutSceneModule> cutSceneStarted
		{
			get { return _cutSceneStarted; }
		}

		public Signal<CutSceneModule> cutSceneTerminate
		{
			get { return _cutSceneTerminate; }
		}

		public void Play()
		{
			_time = 0f;
			_playing = true;
			_cutSceneStarted.Execute(this);
		}

		public void Advance(float deltaTime)
		{
			if (!_playing)
			{
				return;
			}
			_time += deltaTime;
			if (_time >= _cutScene.duration)
			{
				_time = _cutScene.duration;
				_playing = false;
				_cutSceneTerminate.Execute(this);
			}
		}
	}
}
