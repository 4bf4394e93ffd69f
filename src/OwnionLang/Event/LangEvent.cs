using Ownion.Event;
using OwnionLang.Type.Enum;

namespace OwnionLang.Event
{
	public class LangEvent : MVCEvent
	{
		public static readonly int INIT_LANG = EventIdProvider.GetNextId("LangEvent.INIT_LANG");

		public static readonly int SWITCH_LANG = EventIdProvider.GetNextId("LangEvent.SWITCH_LANG");

		private string _translatedFileRoot;
		private Language _language;

		public LangEvent(int eventId, string translatedFileRoot, Language language) : base(eventId)
		{
			_translatedFileRoot = translatedFileRoot;
			_language = language;
		}

		public string translatedFileRoot
		{
			get { return _translatedFileRoot; }
		}

		public Language language
		{
			get { return _language; }
		}
	}
}
