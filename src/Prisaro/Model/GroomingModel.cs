using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The grooming of a horse: horseFullyCleaned tells when a horse is fully groomed.
	/// </summary>
	public class GroomingModel : IModel
	{
		private Signal<bool> _horseFullyCleaned = new Signal<bool>();

		public Signal<bool> horseFullyCleaned
		{
			get { return _horseFullyCleaned; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_horseFullyCleaned.Dispose();
		}
	}
}
