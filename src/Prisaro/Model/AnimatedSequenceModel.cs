using Ownion.Model;
using Prisaro.Type.Enum;
using Signal;

namespace Prisaro.Model
{
	public class AnimatedSequenceModel : IModel
	{
		private AnimatedSequenceEnum _currentAnimation = AnimatedSequenceEnum.NONE;
		private Signal<bool> _started = new Signal<bool>();
		private Signal<bool> _ended = new Signal<bool>();

		public AnimatedSequenceEnum currentAnimation
		{
			get { return _currentAnimation; }
		}

		public Signal<bool> started
		{
			get { return _started; }
		}

		public Signal<bool> ended
		{
			get { return _ended; }
		}

		public void StartAnimation(AnimatedSequenceEnum animation)
		{
			_currentAnimation = animation;
			_started.Execute(true);
		}

		public void StopAnimation()
		{
			_currentAnimation = AnimatedSequenceEnum.NONE;
			_ended.Execute(true);
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_started.Dispose();
			_ended.Dispose();
		}
	}
}
