using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	public class FirstCustomizationModel : IModel
	{
		private int _currentStepIdx;
		private List<InventoryUISubState> _riderStepsSubStates = new List<InventoryUISubState>(InventoryUIModel.SUBSTATES[InventoryUIMainState.RIDER_ITEM_TAB]);
		private Signal<bool> _riderSkipped = new Signal<bool>();
		private Signal<bool> _skipCancelled = new Signal<bool>();
		private Signal<bool> _ended = new Signal<bool>();

		public int currentStepIdx
		{
			get { return _currentStepIdx; }
			set { _currentStepIdx = value; }
		}

		public List<InventoryUISubState> riderStepsSubStates
		{
			get { return _riderStepsSubStates; }
		}

		public Signal<bool> riderSkipped
		{
			get { return _riderSkipped; }
		}

		public Signal<bool> skipCancelled
		{
			get { return _skipCancelled; }
		}

		public Signal<bool> ended
		{
			get { return _ended; }
		}

		public void Reset()
		{
			_currentStepIdx = 0;
		}

		public void Destroy()
		{
			_riderSkipped.Dispose();
			_skipCancelled.Dispose();
			_ended.Dispose();
		}
	}
}
