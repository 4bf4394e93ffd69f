using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class FacebookModel : IModel
	{
		private bool _isConnected;
		private bool _isSharing;
		private Signal<bool> _connected = new Signal<bool>();
		private Signal<bool> _facebookSyncEnded = new Signal<bool>();
		private Signal<bool> _friendsUpdated = new Signal<bool>();

		public bool isConnected
		{
			get { return _isConnected; }
			set
			{
				_isConnected = value;
				_connected.Execute(value);
			}
		}

		public bool isSharing
		{
			get { return _isSharing; }
			set { _isSharing = value; }
		}

		public Signal<bool> connected
		{
			get { return _connected; }
		}

		public Signal<bool> facebookSyncEnded
		{
			get { return _facebookSyncEnded; }
		}

		public Signal<bool> friendsUpdated
		{
			get { return _friendsUpdated; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_connected.Dispose();
			_facebookSyncEnded.Dispose();
			_friendsUpdated.Dispose();
		}
	}
}
