using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The Facebook connection: whether the player is connected, and the end of a sync with the server.
	/// </summary>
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

		/// <summary>True while something is being shared on Facebook.</summary>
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

		/// <summary>The player's Facebook friends were updated.</summary>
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
