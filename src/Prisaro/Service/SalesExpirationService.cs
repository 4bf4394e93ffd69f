using Ownion.Service;
using Ownion.Type;
using Prisaro.Model;

namespace Prisaro.Service
{
	public class SalesExpirationService : AbstractService
	{
		private StoreModel _storeModel;
		private Timer _salesTimer;

		public SalesExpirationService()
		{
			ChangeUpdateMode(ServiceUpdateMode.NONE);
		}

		public override void Start()
		{
			_storeModel = GetModel<StoreModel>();
			_storeModel.initialized.Bind(StoreInitializedHandler);
		}

		private void StoreInitializedHandler(bool initialized)
		{
			if (_salesTimer != null)
			{
				_salesTimer.Dispose();
				_salesTimer = null;
			}
			if (_storeModel.salesExpirationDelay > 0)
			{
				_salesTimer = new Timer(_storeModel.salesExpirationDelay, false);
				_salesTimer.stopped.Bind(SalesTimerStoppedHandler);
				_salesTimer.Start();
			}
		}

		private void SalesTimerStoppedHandler(Timer timer)
		{
			_salesTimer.Dispose();
			_salesTimer = null;
			_storeModel.EndSales();
		}

		public override void Destroy()
		{
			if (_salesTimer != null)
			{
				_salesTimer.Dispose();
				_salesTimer = null;
			}
			if (_storeModel != null)
			{
				_storeModel.initialized.Unbind(StoreInitializedHandler);
			}
		}
	}
}
