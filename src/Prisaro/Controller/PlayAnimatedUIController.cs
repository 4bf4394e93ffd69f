/*
 * Fires the "Play" trigger on the animator that UIModel has registered under the UI event's
 * target. A target with no registered entry is skipped, so the indexer is never hit with a missing
 * key.
 */
using Prisaro.Event;
using Prisaro.Model;
using Ownion.Controller;
using Ownion.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Controller
{
	public class PlayAnimatedUIController : AbstractController
	{
		private UIModel _uiModel;

		public override void CreationComplete()
		{
			_uiModel = GetModel<UIModel>();
		}

		public override void Execute()
		{
			UIEvent uiEvt = GetEvent<UIEvent>();
			
			if (_uiModel.animatedUICollection.ContainsKey(uiEvt.target))
			{
				_uiModel.animatedUICollection[uiEvt.target].SetTrigger("Play");
			}
		}

		public override void Reset()
		{
			
		}
	}
}
