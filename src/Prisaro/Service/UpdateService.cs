using Ownion.Service;
using Signal;
using UnityEngine;

namespace Prisaro.Service
{
	/// <summary>
	/// Ticks each frame: updated tells the frame's delta time to whoever needs a frame update without being a
	/// MonoBehaviour.
	/// </summary>
	public class UpdateService : AbstractService
	{
		private Signal<float> _updated = new Signal<float>();

		public Signal<float> updated
		{
			get { return _updated; }
		}

		public override void Update()
		{
			_updated.Execute(Time.deltaTime);
		}

		public override void Destroy()
		{
			_updated.Dispose();
		}
	}
}
