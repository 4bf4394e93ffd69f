using Ownion.Model;
using Prisaro.Interface;
using Signal;

namespace Prisaro.Model
{
	public class UserModel : AbstractStateModel, IUserModel
	{
		private int _playerId = -1;
		private string _playerName = string.Empty;
		private int _genderId;
		private int _activeHorseId;
		private int _mapId;
		private int _storyQuestId;
		private int _storyQuestState;
		private int _storyQuestObjectives;
		private int _contextualQuests;
		private int _puzzleTreasureCollected;
		private int _videoRewardedShown;
		private bool _enableNotification;
		private string _facebookId = string.Empty;
		private string _federatedId = string.Empty;
		private string _tempDeviceFederatedId = string.Empty;
		private bool _firstConnection;
		private bool _isInitialized;
		private MSDK.msdk_UserInfo _mobileNetworkUserInfo;
		private Signal<bool> _initialized = new Signal<bool>();
		private Signal<bool> _accountReset = new Signal<bool>();
		private Signal<int> _playerConnected = new Signal<int>();
		private Signal<int> _genderChanged = new Signal<int>();

		#region Properties
		public int playerId
		{
			get { return _playerId; }
			set
			{
				_playerId = value;
				if (value > 0)
				{
					_playerConnected.Execute(value);
				}
			}
		}

		public Signal<int> playerConnected
		{
			get { return _playerConnected; }
		}

		public string playerName
		{
			get { return _playerName; }
			set { _playerName = value; }
		}

		public string GetPlayerName()
		{
			return _playerName;
		}

		public int genderId
		{
			get { return _genderId; }
			set
			{
				_genderId = value;
				_genderChanged.Execute(value);
			}
		}

		public Signal<int> genderChanged
		{
			get { return _genderChanged; }
		}

		public int activeHorseId
		{
			get { return _activeHorseId; }
			set { _activeHorseId = value; }
		}

		public int mapId
		{
			get { return _mapId; }
			set { _mapId = value; }
		}

		public int storyQuestId
		{
			get { return _storyQuestId; }
			set { _storyQuestId = value; }
		}

		public int storyQuestState
		{
			get { return _storyQuestState; }
			set { _storyQuestState = value; }
		}

		public int storyQuestObjectives
		{
			get { return _storyQuestObjectives; }
			set { _storyQuestObjectives = value; }
		}

		public int contextualQuests
		{
			get { return _contextualQuests; }
			set { _contextualQuests = value; }
		}

		public int puzzleTreasureCollected
		{
			get { return _puzzleTreasureCollected; }
			set { _puzzleTreasureCollected = value; }
		}

		public int videoRewardedShown
		{
			get { return _videoRewardedShown; }
			set { _videoRewardedShown = value; }
		}

		public bool enableNotification
		{
			get { return _enableNotification; }
			set { _enableNotification = value; }
		}

		public string facebookId
		{
			get { return _facebookId; }
			set { _facebookId = value; }
		}

		public string federatedId
		{
			get { return _federatedId; }
			set { _federatedId = value; }
		}

		public string tempDeviceFederatedId
		{
			get { return _tempDeviceFederatedId; }
			set { _tempDeviceFederatedId = value; }
		}

		public bool firstConnection
		{
			get { return _firstConnection; }
			set { _firstConnection = value; }
		}

		public bool isInitialized
		{
			get { return _isInitialized; }
			set
			{
				_isInitialized = value;
				_initialized.Execute(value);
			}
		}

		public MSDK.msdk_UserInfo mobileNetworkUserInfo
		{
			get { return _mobileNetworkUserInfo; }
			set { _mobileNetworkUserInfo = value; }
		}

		public Signal<bool> initialized
		{
			get { return _initialized; }
		}

		public Signal<bool> accountReset
		{
			get { return _accountReset; }
		}
		#endregion

		public void ResetData()
		{
			_playerId = -1;
			_playerName = string.Empty;
			_genderId = 0;
			_activeHorseId = 0;
			_mapId = 0;
			_storyQuestId = 0;
			_storyQuestState = 0;
			_storyQuestObjectives = 0;
			_contextualQuests = 0;
			_puzzleTreasureCollected = 0;
			_videoRewardedShown = 0;
			_facebookId = string.Empty;
			_firstConnection = false;
			_isInitialized = false;
			state = ModelState.NOT_INITIALIZED;
		}
	}
}
