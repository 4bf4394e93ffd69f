using UnityEngine;
using Prisaro.Model;
using System.Collections;

namespace Prisaro.Mediator
{
	public class StoreItemTabMediator : ItemTabMediator
	{
		[SerializeField]
		private GameObject _salesHeadbandGameObject;
		
		private StoreModel _storeModel;
		
		public override void Initialize() 
		{
			base.Initialize();
			
			_storeModel = WaitModel<StoreModel>();
		}
		
		public override void ModelsReady()
		{
			// since the direct event dispatch of the storeModel cannot work here
			// we wait for all models to be ready and since this Mediator is initialized
			// after the StoreModel we wait furthermore a frame for it to be fully ready
			StartCoroutine( LateInitialize() );
		}
		
		private IEnumerator LateInitialize()
		{
			yield return new WaitForEndOfFrame();
			
			// Binding happens only after the extra frame. The direct call below applies the
			// current sales flag immediately, and the binding handles later notifications.
			_storeModel.initialized.Bind( StoreModelChangedHandler );
			StoreModelChangedHandler( true );
		}
		
		private void StoreModelChangedHandler( bool a )
		{
			// mainStateSales must hold an entry for this tab's mainState. A true value shows the
			// sales headband.
			_salesHeadbandGameObject.SetActive( _storeModel.mainStateSales[ mainState ] );
		}
		
		public override void Destroy()
		{
			base.Destroy();
			
			// Destroy can run before Initialize or LateInitialize, so both the model and the
			// binding are checked first.
			if( _storeModel != null && _storeModel.initialized.HasCallback( StoreModelChangedHandler ) )
			{
				_storeModel.initialized.Unbind( StoreModelChangedHandler );
			}
		}
	}
}
