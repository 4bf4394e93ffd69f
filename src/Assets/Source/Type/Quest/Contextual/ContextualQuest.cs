using System.Collections.Generic;
using Prisaro.Model;
using Prisaro.Type.Enum;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Type.Quest.Contextual
{
	public class ContextualQuest : AbstractQuest
	{
		private string _title;
		private ContextualQuestMode _mode;
		private ApplicationState _applicationState;
		private PopUpNames _popupId;

		public string title
		{
			get { return _title; }
			set { _title = value; }
		}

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
