/*
 * Shows collected/total hidden-collectible counts on a world-map view for the map chosen by the
 * serialized _mapEnum. Whenever the application state is WORLD_MAP, RefreshUI sums the model's
 * entries for that map. On first use it also instantiates the view prefab under this object, then
 * passes both totals to the view's Fill.
 */
using Prisaro.Model;
using Assets.Source.View.Map;
using UnityEngine;
using Assets.Source.Type.Enum;
using QuestTool.Scenaries;
using System.Collections.Generic;
using Ownion.Mediator;

namespace Prisaro.Mediator
{
	public class HiddenCollectibleInfoWorldMapMediator : AbstractMediator
	{

		#region Private Fields

		/// <summary>
		/// Cast to int and passed to GetAllHiddenCollectible as the map identifier.
		/// </summary>
		[SerializeField]
		private MapEnum _mapEnum;

		private QuestModel _questModel;
		private HiddenCollectibleModel _hiddenCollectibleModel;
		private ApplicationModel _applicationModel;

		[SerializeField]
		private GameObject _hiddenCollectibleInfoWorldMapPrefab;
		private HiddenCollectibleInfoWorldMapView _hiddenCollectibleInfoWorldMapGameObjectView;

		#endregion

		#region Public Methods

		public HiddenCollectibleInfoWorldMapMediator()
		{
		}

		public override void Initialize()
		{
			_applicationModel = GetModel<ApplicationModel>();
			_hiddenCollectibleModel = WaitModel<HiddenCollectibleModel>();
		}

		public override void ModelsReady()
		{
			// Calling the handler after binding draws the counts at once if the app is already in
			// WORLD_MAP.
			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
			ApplicationStateChangedHandler(_applicationModel.applicationState);
		}

		#endregion

		#region Private Methods

		private void ApplicationStateChangedHandler(ApplicationState state){
			if (state == ApplicationState.WORLD_MAP) {
				AskForRefreshUI ();
			}
		}

		private void AskForRefreshUI(){
			RefreshUI ();
		}

		private void RefreshUI(){
			List<HiddenCollectible> entityList = _hiddenCollectibleModel.GetAllHiddenCollectible ((int)_mapEnum);
			//Create the map in the scene
			if (_hiddenCollectibleInfoWorldMapGameObjectView == null) {
				// The view is created once at this object's position and parented to it. Its local
				// scale is reset to one so it takes the parent's scale.
				GameObject worldMap = (GameObject)GameObject.Instantiate (_hiddenCollectibleInfoWorldMapPrefab, this.transform.position, Quaternion.identity);
				worldMap.transform.SetParent (this.transform);
				worldMap.transform.localScale = Vector3.one;
				_hiddenCollectibleInfoWorldMapGameObjectView = worldMap.GetComponent<HiddenCollectibleInfoWorldMapView> ();
			}

			int collected = 0;
			int totalHiddenCollectible = 0;
			// Entries with 2 of 3 and 1 of 4 collected give Fill(3, 7).
			for (int i = 0; i < entityList.Count; i++) {
				collected += entityList [i].numCollected;
				totalHiddenCollectible += entityList [i].positions.Count;
			}

			_hiddenCollectibleInfoWorldMapGameObjectView.Fill (collected, totalHiddenCollectible);
		}

		private void MapDataSynchronizedChangedHandler(bool initialized)
		{
			if (initialized) {
				RefreshUI ();
			}
		}

		public override void Destroy()
		{
			// Unbinds only while the handler is still registered.
			base.Destroy();

			//Unbindings should go here
			if (_applicationModel != null && _applicationModel.applicationStateChanged.HasCallback(ApplicationStateChangedHandler))
				_applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
		}

		#endregion

	}

}
