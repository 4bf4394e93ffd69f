/*
 * Enables or disables a set of UI elements according to the active main quest, relative to a
 * configured quest id. After the models are ready, it follows the quest model's main-quest-changed
 * signal. When the active quest matches the id, the elements show at once if the quest is running;
 * otherwise they hide until that quest's state turns RUNNING. An earlier quest hides them, and a
 * later quest removes this component and leaves them as they are. Showing the elements also
 * destroys this component, so each instance reveals them at most once.
 */
using Ownion.Mediator;
using Prisaro.Model;
using Prisaro.Service;
using UnityEngine;
using UnityEngine.UI;
using QuestTool.Enum;
using Ownion.Watcher;
using System.Collections.Generic;

namespace Assets.Source.Mediator.GUI.Tutorial
{
    public class TutorialUIMaskMediator : AbstractMediator
    {
        public Image image;

        public Button button;

        public Text text;

        private MapModel _mapModel;

        private QuestModel _questModel;

        /// <summary>
        /// Extra objects toggled together with the button, text and image; entries must not be
        /// null, since the loops call SetActive on each one.
        /// </summary>
        public List<GameObject> gameObjects = new List<GameObject>();

        /// <summary>
        /// Compared against the active main quest id; the default -1 is lower than any non-negative
        /// quest id.
        /// </summary>
        public int questId = -1;

        /// <summary>
        /// Lets the earlier-quest branch hide the elements only the first time it is reached.
        /// </summary>
        private bool _isActive = true;
        
        public TutorialUIMaskMediator() : base()
        {
        }

        public override void Initialize()
        {
            this._mapModel = base.GetModel<MapModel>();

            // When no QuestModel exists, _questModel stays null and ModelsReady changes nothing,
            // so the elements keep their authored state.
            if (base.ModelExists<QuestModel>())
            {
                // Waits for the quest model copy keyed by the current map scene id, which is why
                // the map model is fetched first.
                this._questModel = base.WaitDuplicate<QuestModel>(this._mapModel.sceneId);
            }
        }

        public override void ModelsReady()
        {
            if (this._questModel != null)
            {
                this._questModel.mainQuestActiveChanged.Bind(MainQuestChangedHandler);

                // Applies the current quest state at once instead of waiting for the next change;
                // the argument is ignored by the handler.
                if (this._questModel.mainQuestActive != null)
                {
                    this.MainQuestChangedHandler(true);
                }
            }
        }

        private void MainQuestChangedHandler(bool a)
        {
            if (this._questModel.mainQuestActive != null)
            {
                // Once the matching quest is reached, this signal is no longer needed, so it is
                // unbound before anything else.
                if (this._questModel.mainQuestActive.mainQuestId == this.questId)
                {
                    this._questModel.mainQuestActiveChanged.Unbind(MainQuestChangedHandler);

                    if (this._questModel.mainQuestActive.state == QuestState.RUNNING)
                    {
                        ShowElements();
                        this._isActive = true;
                    }
                    else
                    {
                        HideElements();

                        // The quest is active but not running, so the elements stay hidden until
                        // QuestStateChanged sees RUNNING.
                        this._questModel.mainQuestActive.stateChanged.Bind(QuestStateChanged);
                    }
                } else if (this._isActive && this._questModel.mainQuestActive.mainQuestId < this.questId)
                {
                    this._isActive = false;
                    HideElements();
                } else if (this._questModel.mainQuestActive.mainQuestId > this.questId)
                {
                    this._questModel.mainQuestActiveChanged.Unbind(MainQuestChangedHandler);
                    Destroy(this);
                }
            }
            else
            {
                // With no active main quest, the elements are revealed.
                ShowElements();
            }
        }

        private void QuestStateChanged(QuestState state)
        {
            if(state == QuestState.RUNNING)
            {
                this._questModel.mainQuestActive.stateChanged.Unbind(QuestStateChanged);
                ShowElements();
            }
        }

        private void ShowElements()
        {
            if (this.button != null)
            {
                this.button.interactable = true;
            }

            if (this.text != null)
            {
                this.text.gameObject.SetActive(true);
            }

            if (this.image != null)
            {
                this.image.enabled = true;
            }

            foreach(GameObject toDisplay in this.gameObjects)
            {
                toDisplay.SetActive(true);
            }

            // Removes this component after revealing the elements, which ends all quest tracking
            // for this instance.
            Destroy(this);
        }

        private void HideElements()
        {
            if (this.button != null)
            {
                this.button.interactable = false;
            }

            if (this.text != null)
            {
                this.text.gameObject.SetActive(false);
            }

            if (this.image != null)
            {
                this.image.enabled = false;
            }

            foreach (GameObject toDisplay in this.gameObjects)
            {
                toDisplay.SetActive(false);
            }
        }
    }

}
