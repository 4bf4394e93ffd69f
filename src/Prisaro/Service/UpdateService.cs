using Ownion.Service;
using Signal;
using UnityEngine;

namespace Prisaro.Service
{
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
