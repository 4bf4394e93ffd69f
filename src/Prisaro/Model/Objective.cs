using Assets.Source.Type.Enum;
using QuestTool.Type;

namespace Prisaro.Model
{
	public class Objective
	{
		private ObjectiveType _type;
		private AbstractQuest _relatedActivity;
		private CustomPlaceEnum _guideToCustomPlace;

		public ObjectiveType type
		{
			get { return _type; }
			set { _type = value; }
		}

		public AbstractQuest relatedActivity
		{
			get { return _relatedActivity; }
			set { _relatedActivity = value; }
		}

		public CustomPlaceEnum guideToCustomPlace
		{
			get { return _guideToCustomPlace; }
			set { _guideToCustomPlace = value; }
		}
	}
}
