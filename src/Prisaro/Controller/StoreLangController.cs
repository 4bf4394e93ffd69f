using Ownion.Controller;
using OwnionLang.Constants;
using OwnionLang.Event;
using UnityEngine;

namespace Prisaro.Controller
{
	public class StoreLangController : AbstractController
	{
		public override void Execute()
		{
			PlayerPrefs.SetString(LangConstants.LANG_PREFERENCE_KEY, GetEvent<LangEvent>().language.particles.ToString());
			PlayerPrefs.Save();
		}
	}
}
