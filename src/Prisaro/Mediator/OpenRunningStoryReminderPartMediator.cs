/*
 * Lists the sub-objectives of a running story quest and colours each one by whether it is
 * completed. UpdateReminderPart switches to the new objective and quest, rebuilds one text object
 * per reminder objective under the container, and binds change handlers on both. An objective
 * change rebuilds the list, and a quest change recolours it from the completed-objectives bitmask.
 * The layout's bottom padding grows with the number of rows, and Destroy unbinds both handlers.
 */
using Assets.Source.Asset;
using Assets.Source.Configuration;
using Assets.Source.Service;
using Prisaro.Model;
using Ownion.Mediator;
using QuestTool.Text;
using QuestTool.Type;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    public class OpenRunningStoryReminderPartMediator : AbstractMediator
    {

        public Color objectiveColorDefault = Color.white;
        public Color objectiveColorCompleted = Color.green;
        public GameObject objectivesListContainer;
        public GameObject prefabText;
        [Space]
        public Text title;

        [SerializeField]
        private HorizontalLayoutGroup _horizontalLayout;
        /// <summary>
        /// These lists run in parallel: index i of both refers to the same instantiated prefab, and
        /// i is also the bit tested in the completion mask.
        /// </summary>
        private List<GameObject> _objectivesGameObject = new List<GameObject>();
        private List<Text> _objectivesText = new List<Text>();
        private Objective _currentObjective;
        private AssetPoolService _assetPoolService;
        private AbstractQuest _abstractQuest;

        public override void Initialize()
        {
        }

        public void UpdateReminderPart (Objective currentObjective)
        {
            if (currentObjective != null && currentObjective.relatedActivity != null
                && currentObjective.type == ObjectiveType.STORY_QUEST )
            {
                // Old handlers are unbound before the fields are overwritten, because
                // UnbindHandlers works on the stored objective and quest. If they stayed bound,
                // the previous quest could keep recolouring this list.
                ClearObjectivesList();
                UnbindHandlers();
                _currentObjective = currentObjective;
                _abstractQuest = _currentObjective.relatedActivity;
                if(_abstractQuest.texts!= null && _abstractQuest.texts.ContainsKey("Title"))
                {
                    title.text = _abstractQuest.texts["Title"];
                }
                // HasCallback stops a second binding when the same objective is passed again,
                // which would otherwise run the handler twice per change.
                if (!_currentObjective.changed.HasCallback(CurrentObjectiveChangedHandler))
                {
                    _currentObjective.changed.Bind(CurrentObjectiveChangedHandler);
                }
                InitObjectivesList();
                if (!_abstractQuest.changed.HasCallback(RelatedQuestChangedHandler))
                {
                    _abstractQuest.changed.Bind(RelatedQuestChangedHandler);
                }
                RelatedQuestChangedHandler(_abstractQuest.objectivesCompleted);

            }
        }

        /// <summary>
        /// Destroys every text object created by InitObjectivesList, empties both lists and
        /// restores the empty-list padding of 85.
        /// </summary>
        private void ClearObjectivesList()
        {

            for (int i = 0; i < _objectivesGameObject.Count; i++)
            {
               
                    GameObject.Destroy(_objectivesGameObject[i]);

                _objectivesGameObject[i] = null;

            }
            _objectivesGameObject.Clear();
            _objectivesText.Clear();

            _horizontalLayout.padding.bottom = 85;
        }

        private void CurrentObjectiveChangedHandler (Objective a)
        {
            ClearObjectivesList();
            InitObjectivesList();
            if(_abstractQuest != null)
            {
                RelatedQuestChangedHandler(_abstractQuest.objectivesCompleted);
            }
        
        }

        private void InitObjectivesList()
        {
            if (_abstractQuest != null && objectivesListContainer != null)
            {
                List<string> objectives = _abstractQuest.reminderObjectives;
                // Padding scales with the row count: 3 objectives give 100 + (int)60.6 + 15 = 175.
                _horizontalLayout.padding.bottom = 100 + (int)(objectives.Count * 20.2f) + 15;
                for (int i = 0;i < objectives.Count;i++)
                {
                    GameObject objGo = GameObject.Instantiate(prefabText);
                    Text objText = objGo.GetComponent<Text>();
                    _objectivesText.Add(objText);
                    _objectivesGameObject.Add(objGo);
                    objGo.transform.SetParent(objectivesListContainer.transform);
                    // SetParent keeps the world transform by default, so the scale is reset to one
                    // to keep the prefab's size inside the container.
                    objGo.transform.localScale = Vector3.one;
                    objText.text = objectives[i];
                    
                }
               RelatedQuestChangedHandler(_abstractQuest.objectivesCompleted);
            }
        }

        /// <summary>
        /// Bit i of mask marks objective i as completed. A mask of 5 (binary 101) colours rows 0
        /// and 2 as completed and row 1 as default; a row whose bit is clear always gets the
        /// default colour.
        /// </summary>
        private void RelatedQuestChangedHandler(int mask)
        {
            for (int i = 0; i < _objectivesText.Count; i++)
            {
                if ((((1 << i) & mask) != 0))
                {
                    _objectivesText[i].color = objectiveColorCompleted;
                }
                else
                {
                    _objectivesText[i].color = objectiveColorDefault;
                }
            }
        }

        public  void Hide()
        {
            title.gameObject.SetActive(false);
        }
        public  void Show()
        {
            title.gameObject.SetActive(true);
        }


        private void UnbindHandlers()
        {
            if (_currentObjective != null)
            {
                _currentObjective.changed.Unbind(CurrentObjectiveChangedHandler);
            }
            if (_abstractQuest != null)
            {
                _abstractQuest.changed.Unbind(RelatedQuestChangedHandler);
            }
        }

        /// <summary>
        /// Unbinding before the base teardown stops the objective and quest events from calling
        /// into this mediator. Clearing the container reference also makes InitObjectivesList skip
        /// adding rows.
        /// </summary>
        public override void Destroy()
        {
            UnbindHandlers();
            objectivesListContainer = null;
            base.Destroy();
        }
    }
}
