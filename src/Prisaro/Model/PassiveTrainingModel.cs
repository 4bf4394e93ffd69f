/*
 * Holds the passive training screen's selections (trainer id, training stat, horse, level, skill
 * points and page) and the signals tied to training. Only the page setter raises a signal itself,
 * passing the new page to trainingLevelSelectionChanged. The other signals are exposed for outside
 * code to raise and listen on. Cost and duration are static helpers that scale a skill point count
 * by a game settings float and round up.
 */
namespace Prisaro.Model {
	using UnityEngine;
	using Signal;
	using Ownion.Model;
	using Prisaro.Type;
	using Prisaro.Type.Enum;
	using Prisaro.Parser;
	using Prisaro.Service;

	public class PassiveTrainingModel : IModel {
		#region Constants
		public static readonly int PASSIVE_TRAINING_KILLING_TIMER_COST = 2;
		#endregion

		#region Signal properties
		private Signal<int> _trainingStarted = new Signal<int>();
		public Signal<int> trainingStarted { get { return _trainingStarted; } }
		
		private Signal<int> _trainingEnded = new Signal<int>();
		public Signal<int> trainingEnded { get { return _trainingEnded; } }
		
		private Signal<Trainer> _trainerPurchased = new Signal<Trainer>();
		public Signal<Trainer> trainerPurchased { get { return _trainerPurchased; } }
		
		private Signal<int> _trainingLevelChanged = new Signal<int>();
		public Signal<int> trainingLevelChanged { get { return _trainingLevelChanged; } }
		
		private Signal<HorseStatEnum> _trainingTypeChanged = new Signal<HorseStatEnum>();
		public Signal<HorseStatEnum> trainingTypeChanged { get { return _trainingTypeChanged; } }

		private Signal<bool> _trainingPressBack = new Signal<bool>();
		public Signal<bool> trainingPressBack { get { return _trainingPressBack; } }
		
		private Signal<uint> _trainingTrainerChanged = new Signal<uint>();
		public Signal<uint> trainingTrainerChanged { get { return _trainingTrainerChanged; } }
		
		private Signal<int> _trainingLevelSelectionChanged = new Signal<int>();
		public Signal<int> trainingLevelSelectionChanged { get { return _trainingLevelSelectionChanged; } }
		#endregion

		#region Properties
		private uint _currentSelectedTrainerId;
		public uint currentSelectedTrainerId {
			get	{ return _currentSelectedTrainerId;	}
			set {
				_currentSelectedTrainerId = value;
			}
		}
		
		private HorseStatEnum _currentSelectedTraining;
		public HorseStatEnum currentSelectedTraining {
			get { return _currentSelectedTraining; }
			set {
				_currentSelectedTraining = value;
			}
		}

		private Horse _currentSelectedHorse;
		public Horse currentSelectedHorse {
			get { return _currentSelectedHorse; }
			set { _currentSelectedHorse = value; }
		}
		
		private int _selectedLevelTraining;
		public int selectedLevelTraining {
			get	{ return _selectedLevelTraining;	}
			set	{ _selectedLevelTraining = value;	}
		}

		private int _selectedSkillpointTraining;
		public int selectedSkillpointTraining {
			get { return _selectedSkillpointTraining;	}
			set {
				_selectedSkillpointTraining = value;
			}
		}

		/// <summary>
		/// Example: 5 skillpoints at a setting of 1.5 give 7.5, returned as 8; zero skillpoints
		/// give 0.
		/// </summary>
		public static int trainingCost(int skillpoints, LoadAssetService loadAssetService) {
			return Mathf.CeilToInt(skillpoints * GameSettingsParser.GetFloat(GameSettingsParser.FIELD_TRAINING_SKILLPOINT_COST, loadAssetService));
		}
		
		/// <summary>
		/// Same rounding as trainingCost: 12 skillpoints at a setting of 0.4 give 4.8, returned as
		/// 5.
		/// </summary>
		public static int trainingDuration(int skillpoints, LoadAssetService loadAssetService) {
			return Mathf.CeilToInt(skillpoints * GameSettingsParser.GetFloat(GameSettingsParser.FIELD_TRAINING_SKILLPOINT_DURATION, loadAssetService));
		}

		private int _trainingLevelSelectionPage;
		public int trainingLevelSelectionPage {
			get { return _trainingLevelSelectionPage; }
			// Fires on every assignment, even when the page is unchanged.
			set {
				_trainingLevelSelectionPage = value;
				_trainingLevelSelectionChanged.Execute(_trainingLevelSelectionPage);
			}
		}
		public bool busy;
		#endregion

		/// <summary>
		/// Destroy and Reset dispose only trainingStarted and trainingEnded; the other six signals
		/// are left as they are.
		/// </summary>
		public void Destroy() {
			_trainingStarted.Dispose();
			_trainingEnded.Dispose();
		}

		public void Reset() {
			_trainingStarted.Dispose();
			_trainingEnded.Dispose();
		}
	}
}
