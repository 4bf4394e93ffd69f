/*
 * Shows a paged list of achievements, five per page, while the application is in the achievement
 * state, and turns vertical swipes anywhere on screen into page moves. A swipe only changes the
 * page index and fires an animator trigger. The cells are refilled when the animator leaves its
 * move-out state, and a flag blocks further swipes until then. Each cell shows the next level to
 * reach, and its claim button dispatches a claim event.
 */
using Assets.Source.View.Layout;
using Ownion.Mediator;
using UnityEngine;

using UnityEngine.UI;
using Prisaro.Model;
using Ownion.Event;
using System;
using Prisaro.Event;
using Assets.Source.Type;
using Assets.Source.View.GUI.Achievement;
using System.Collections.Generic;
using OwnionLang.Model;
using UIManager.Shape;
using UIManager.InputSystem;
using UIManager;
using AvocadowCore.AI.Core.Msa.Module.Animation;

namespace Prisaro.Mediator
{
	public class AchievementMediator : AbstractMediator
	{
		public GameObject			root;

		public static string		TRANSLATE_PATH = "UI/Achievements";

		private int					_inputZoneId = -1;

		private ApplicationModel	_applicationModel;
		private AchievementModel 	_achievementModel;
		private PlayerMetricModel 	_metricModel;
		private LangModel			_langModel;
		private PlayerMetricModel	_playerMetricModel;

		private int					_currentIndex;
		private int					_maxIndex;
		private float				_deltaY;
		private float				_touchPositionY;
		private int					_fileId;

		private readonly int		MAX_LEVEL = 3;
		private readonly int		SWIPE_THRESHOLD = 50;
		private readonly int		ACHIEVEMENTS_PER_PAGE = 5;

		private bool				_isInAnimation;

		private List<AchievementElementView>	_achievementParts;
		private StateMachineWatcher				_watcher;

		[SerializeField]
		private PaginationBulletLayout			_paginationBulletLayout;
		[SerializeField]
		private Animator						_animator;


		public override void Initialize()
		{
			_applicationModel = GetModel<ApplicationModel>();
			_achievementModel = GetModel<AchievementModel>();
			_metricModel = GetModel<PlayerMetricModel>();
			_langModel = WaitModel<LangModel>();
			_playerMetricModel = GetModel<PlayerMetricModel>();

			// Last page index: 12 achievements gives ceil(12/5) = 3 pages, so 2. With no
			// achievements it is -1, and 0 pages are passed to the bullets.
			_maxIndex = (int)Math.Ceiling((float)_achievementModel.achievements.Count / ACHIEVEMENTS_PER_PAGE) - 1;

			// RefreshAchievements indexes slots 0 to 4 of this list, so it relies on at least five
			// child views.
			_achievementParts = new List<AchievementElementView>(GetComponentsInChildren<AchievementElementView>());

			_paginationBulletLayout.SetNumPages(_maxIndex + 1);
			_paginationBulletLayout.SetSelectedIndex(_currentIndex);

			_inputZoneId = InputZoneIdProvider.GetNextInputZoneId();
			// A full-screen zone catches swipes anywhere; it is enabled and disabled together with
			// the achievement screen.
			InputZone zone = InputEngine.instance.RegisterInputZone(_inputZoneId, new RectShape(0f, 0f, Screen.width, Screen.height), 12, true);
			zone.inputPressed.Bind(InputPressedHandler);
			zone.inputMoved.Bind(InputMovedHandler);
			zone.inputReleased.Bind(InputReleasedHandler);

			_watcher = _animator.GetBehaviour<StateMachineWatcher>();
			_watcher.stateExit.Bind(ExitTransitionInHandler);

			_metricModel.dirtyChanged.Bind(DirtyChangedHandler);
		}

		public override void ModelsReady ()
		{
			// The text file id is fetched once the awaited models are ready. The state handler
			// then runs once so the screen matches the state current at that moment.
			_fileId = _langModel.LoadFileFromName(TRANSLATE_PATH);
			_applicationModel.applicationStateChanged.Bind (ApplicationStateChangedHandler);
			ApplicationStateChangedHandler (_applicationModel.applicationState);
		}

		private void ApplicationStateChangedHandler(ApplicationState state)
		{
			if (state == ApplicationState.ACHIEVEMENT)
			{
				root.SetActive(true);
				EnableSwipeZone(true);
				RefreshAchievements();

				if (_playerMetricModel != null && _playerMetricModel.dirty)
				{ 
					// Unsaved metrics are saved on entry; when the dirty flag clears,
					// DirtyChangedHandler refreshes the cells.
					Dispatcher.Dispatch (new MVCEvent (UpdateMetricEvent.SAVE));
				}
			}
			else if (state != ApplicationState.STABLE && root.activeSelf)
			{
				// Any state other than STABLE hides an open screen; STABLE leaves it as it is.
				root.SetActive(false);
				EnableSwipeZone(false);
			}
		}

		public void RefreshAchievements()
		{
			for (int i = 0; i < ACHIEVEMENTS_PER_PAGE; i++)
			{
				// Slot i on page p shows achievement p*5+i. With 12 achievements, page 2 fills
				// slots 0 and 1 (items 10 and 11) and hides slots 2 to 4.
				if ((_currentIndex * ACHIEVEMENTS_PER_PAGE) + i < _achievementModel.achievements.Count)
				{
					RefreshAchievement(i);
				}
				else
				{
					_achievementParts[i].Hide();
				}
			}
		}

		private void RefreshAchievement(int partIndex)
		{
			AchievementElementView		part = _achievementParts[partIndex];
			Achievement					achievement = _achievementModel.achievements[(_currentIndex * ACHIEVEMENTS_PER_PAGE) + partIndex];
			int							currentLevel;

			// -1 means no level is reached yet, so level index 0 becomes the next target.
			if (_achievementModel.achievementToCurrentLevel.ContainsKey(achievement.id) == true)
			{
				currentLevel = _achievementModel.achievementToCurrentLevel[achievement.id];
			}
			else
			{
				currentLevel = -1;
			}
			string						name = _langModel.GetText(_fileId, achievement.name);
			// The data shown is for the next level, clamped to the last one. Level 0 shows index
			// 1; level 2 shows index 2 with reward -1, meaning every level is done.
			string						description = _langModel.GetText(_fileId, achievement.description[(currentLevel < MAX_LEVEL - 1) ? (currentLevel + 1) : MAX_LEVEL - 1]);
			int							reward = (currentLevel < MAX_LEVEL - 1) ? achievement.rewards[currentLevel + 1] : -1;
			int							goal = (currentLevel < MAX_LEVEL - 1) ? achievement.requirements[currentLevel + 1] : achievement.requirements[MAX_LEVEL - 1];

			// A zero requirement for the next level falls back to the last level's goal, reward
			// and text.
			if (goal == 0)
			{
				goal = achievement.requirements[MAX_LEVEL - 1];
				reward = achievement.rewards[MAX_LEVEL - 1];
				description = _langModel.GetText(_fileId, achievement.description[MAX_LEVEL - 1]);
			}
			description = description.Replace ("{:number}", goal.ToString ());

			// Progress is the metric value, or 0 if the metric is absent, capped at the goal: a
			// metric of 37 with a goal of 25 gives 25.
			int							progress = Mathf.Min((_metricModel.metrics.ContainsKey (achievement.metric)) ? (_metricModel.metrics [achievement.metric]) : 0, goal);
			part.Fill(currentLevel, name, description, reward, progress, goal, _metricModel.dirty);

			// The closure captures this achievement and slot, so a claim refreshes the same cell.
			part.BindClaimButton(() => 
				{
					ClaimAchievement(achievement, partIndex);
				});
		}

		private void ClaimAchievement(Achievement achievement, int partIndex)
		{
			Dispatcher.Dispatch(new MVCEvent<Achievement>(AchievementEvent.CLAIM, achievement));
			RefreshAchievement(partIndex);
		}

		private void EnableSwipeZone(bool enabled)
		{
			if (enabled == true)
			{
				InputEngine.instance.EnableInputZone(_inputZoneId);
			}
			else
			{
				InputEngine.instance.DisableInputZone(_inputZoneId);
			}
		}

		private void InputPressedHandler(Vector2 position)
		{
			_touchPositionY = position.y;
		}

		private void InputMovedHandler(Vector2 newTouchPosition)
		{
			_deltaY = (newTouchPosition.y - _touchPositionY);
		}

		private void InputReleasedHandler(bool a)
		{
			if (Mathf.Abs(_deltaY) > SWIPE_THRESHOLD
				&& _isInAnimation == false)
			{
				// A delta above the threshold that is not negative moves to the next page with
				// Down; a negative one moves back with Up. On page 0 of 3, a delta of 80 goes to
				// page 1, while 30 is ignored.
				bool	swipeBottom = (_deltaY < 0) ? true : false;
				if (swipeBottom == false
					&& _currentIndex < _maxIndex)
				{
					_animator.SetTrigger("Down");
					_isInAnimation = true;
					_currentIndex++;
					_paginationBulletLayout.SetSelectedIndex(_currentIndex);
				}
				else if(swipeBottom == true
					&& _currentIndex > 0)
				{
					_animator.SetTrigger("Up");
					_isInAnimation = true;
					_currentIndex--;
					_paginationBulletLayout.SetSelectedIndex(_currentIndex);
				}
		
			}
			// Reset on every release, so a tap without movement cannot reuse the previous
			// gesture's delta.
			_deltaY = 0;
		}

		private void ExitTransitionInHandler(AnimatorStateInfo info)
		{
			// Either exit state ends a page move. The cells are refilled only now, after the old
			// content has animated away, and swiping is unlocked.
			if (info.IsName("Base Layer.Move Out")
				|| info.IsName("Base Layer.Move In Reverse")){
				if (_watcher.stateExit.HasCallback(ExitTransitionInHandler))
				{
					RefreshAchievements();
					_isInAnimation = false;
				}
			}
		}

		private void DirtyChangedHandler(bool isDirty)
		{
			if (isDirty == false)
			{
				RefreshAchievements();
			}
		}

		public override void Destroy()
		{
			base.Destroy ();
			if (_metricModel != null && _metricModel.dirtyChanged.HasCallback(DirtyChangedHandler))
			{
				_metricModel.dirtyChanged.Unbind(DirtyChangedHandler);
			}
		}
	}
}
