using System.Collections.Generic;
using Prisaro.Model;
using Prisaro.Type.Enum;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Type.Quest.Contextual
{
	public class ContextualQuest : AbstractQuest
	{
		private ContextualQuestMode _mode;
		private ApplicationState _applicationState;
		private PopUpNames _popupId;

		public ContextualQuestMode mode
		{
			get { return _mode; }
			set { _mode = value; }
		}

		public ApplicationState applicationState
		{
			get { return _applicationState; }
			set { _applicationState = value; }
		}

		public PopUpNames popupId
		{
			get { return _popupId; }
			set { _popupId = value; }
		}

	}
}
