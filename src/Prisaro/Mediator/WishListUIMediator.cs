/*
 * Shows the name of the wished item in a text label with a background image, truncated to maxChar.
 * The wish source is the visiting paddock model when one exists, otherwise the wish list model,
 * both used through IWishListModel. Visibility is recomputed on application state changes and in
 * ModelsReady. The text follows the itemWished signal.
 */
using Prisaro.Asset;
using Prisaro.Constants;
using Prisaro.Event.Signal;
using Prisaro.Helper;
using Prisaro.Interface;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.View;
using OwnionLang.Constants;
using OwnionLang.Model;
using Ownion.Mediator;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    public class WishListUIMediator : AbstractMediator
    {
        private ApplicationModel _applicationModel = null;
        private InventoryModel _inventoryModel = null;
        private IWishListModel _wishListModel = null;
        private LangModel _langModel = null;

        public Text _wishListTextComponent;
        public Image _imagebackground;

        /// <summary>
        /// Values below 3 make Substring throw for names longer than maxChar.
        /// </summary>
        public int maxChar = 10;

        public override void Initialize()
        {
            // Starts empty and hidden until the state handler and ModelsReady decide.
            _wishListTextComponent.text = string.Empty;
            _wishListTextComponent.gameObject.SetActive(false);
            _imagebackground.gameObject.SetActive(false);


            _applicationModel = GetModel<ApplicationModel>();
            _inventoryModel = WaitModel<InventoryModel>();
            _langModel = WaitModel<LangModel>();

            if (ModelExists<VisitingPaddockModel>())
            {
                _wishListModel = WaitModel<VisitingPaddockModel>();
            }
            else
            {
                _wishListModel = WaitModel< WishListModel >();
            }
            _applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
            // Applied immediately; while the wish model is not READY, only the application state
            // decides visibility.
            ApplicationStateChangedHandler(_applicationModel.applicationState);
        }

        /// <summary>
        /// Unbinds both signals so no handler runs after this mediator is gone.
        /// </summary>
        public override void Destroy()
        {
            if (_applicationModel != null)
            {
                _applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
            }
            if (_wishListModel != null)
            {
                if (_wishListModel.itemWished.HasCallback(this.OnItemWished))
                {
                    _wishListModel.itemWished.Unbind(this.OnItemWished);
                }
            }
        }

        public override void ModelsReady()
        {
            _wishListTextComponent.gameObject.SetActive(HasToBeActive());
            _imagebackground.gameObject.SetActive(HasToBeActive());
            _wishListModel.itemWished.Bind(OnItemWished);
            // Run once with the current wrapper so an existing wish shows right away.
            OnItemWished(_wishListModel.wishedItemIdWrapper);
        }

        private void ApplicationStateChangedHandler(ApplicationState state)
        {
            _wishListTextComponent.gameObject.SetActive(HasToBeActive());
            _imagebackground.gameObject.SetActive(HasToBeActive());
        }

        private void OnItemWished(IdentifierWrapper itemIdWrapper)
        {
            if (itemIdWrapper.isValid)
            {
                Item item = _inventoryModel.GetItemById(itemIdWrapper.id);
                string text = _langModel.GetText(_langModel.LoadFileFromName(item.translationFile), item.localizedNameId);
                // For example, maxChar 10 and a 17 character name keep the first 7 characters plus
                // "...", which makes 10.
                if(text.Length > maxChar)
                {
                    text = text.Substring(0, maxChar - 3);
                    text += "...";
                }
                _wishListTextComponent.text = text;
            }
            else
            {
                _wishListTextComponent.text = string.Empty;
            }

        }

        /// <summary>
        /// Visible outside the game; in game, visible only when the model is READY and reports a
        /// visiting scene.
        /// </summary>
        private bool HasToBeActive()
        {
            if(this._wishListModel.state == Ownion.Model.ModelState.READY)
            {
                return this._wishListModel.isVisitingScene ||  _applicationModel.applicationState != ApplicationState.IN_GAME;
            }
            else
            {
                return _applicationModel.applicationState != ApplicationState.IN_GAME;
            }
        }
    }
}
