using OwnionLang.Constants;
using OwnionLang.Model;
using Ownion.Context;
using Prisaro.Context;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.View;
using UIManager;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class SettingsTests
	{
		[Fact]
		public void TheVolumeSliderChangesTheMusicVolumeAndKeepsItOnRelease()
		{
			using (GameHost host = new GameHost())
			{
				host.Start<OpeningScreenContext>();
				GameObject view = new GameObject("Music volume");
				view.SetActive(false);
				SliderSetVolumeMediator mediator = view.AddComponent<SliderSetVolumeMediator>();
				GameHost.SetSerialized(mediator, "_soundType", SoundTypeEnum.MUSIC);
				view.SetActive(true);
				EngineLoop.Frame();
				Slider slider = view.GetComponent<Slider>();
				Assert.Equal(1f, slider.value);

				slider.value = 0.25f;
				EngineLoop.Press(mediator.gameObject);

				Assert.Equal(0.25f, MSDKGamePreferences.GetFloat(MSDKGamePreferences.PREF_MUSIC_VOLUME, 1f));
				Assert.Equal(1f, MSDKGamePreferences.GetFloat(MSDKGamePreferences.PREF_SFX_VOLUME, 1f));
				MSDKGamePreferences.SetFloat(MSDKGamePreferences.PREF_MUSIC_VOLUME, 1f);
			}
		}

		[Fact]
		public void TheNotificationButtonSwitchesTheSettingItsLabelsAndSavesItOnTheServer()
		{
			using (GameHost host = new GameHost())
			{
				UserModel user = host.SignIn().GetModel<UserModel>();
				GameServer.Player player = host.server.game.players[0];
				GameObject view = new GameObject("Notifications");
				view.SetActive(false);
				EnableNotificationButtonMediator mediator = view.AddComponent<EnableNotificationButtonMediator>();
				Text yes = new GameObject("Yes").AddComponent<Text>();
				Text no = new GameObject("No").AddComponent<Text>();
				GameHost.SetSerialized(mediator, "_yesOption", yes);
				GameHost.SetSerialized(mediator, "_noOption", no);
				view.SetActive(true);
				EngineLoop.Frame();
				Assert.True(yes.gameObject.activeSelf);

				EngineLoop.Press(view.GetComponent<Button>().gameObject);

				Assert.False(user.enableNotification);
				Assert.False(yes.gameObject.activeSelf);
				Assert.True(no.gameObject.activeSelf);
				Assert.True(host.RunUntil(() => !(bool)player.profile["enable_notification"]));
			}
		}

		[Fact]
		public void ChoosingALanguageInTheOptionPopupShowsItsTextsAndKeepsTheChoice()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				GameObject view = new GameObject("Options popup");
				view.SetActive(false);
				OptionPopup popup = view.AddComponent<OptionPopup>();
				popup.nameId = PopUpNames.OPTIONS;
				popup.root = new GameObject("Root");
				Button english = new GameObject("English").AddComponent<Button>();
				Button french = new GameObject("French").AddComponent<Button>();
				popup.languageButtons.Add(english);
				popup.languageButtons.Add(french);
				view.SetActive(true);
				OptionButtonMediator options = new GameObject("Options").AddComponent<OptionButtonMediator>();
				GameHost.Wire(options.gameObject.AddComponent<Button>(), options.Activate);
				EngineLoop.Frame();
				LangModel lang = context.GetModel<LangModel>();
				int file = lang.LoadFileFromName("UI/VideoReward");
				Assert.Equal("Free gems", lang.GetText(file, "OFFERWALL"));

				EngineLoop.Press(options.gameObject);
				EngineLoop.Press(english.gameObject);
				Assert.Equal("EN_US", PlayerPrefs.GetString(LangConstants.LANG_PREFERENCE_KEY));
				EngineLoop.Press(options.gameObject);
				Assert.Same(popup, PopupManager.instance.GetCurrentView());
				EngineLoop.Press(french.gameObject);

				Assert.False(popup.root.activeSelf);
				Assert.Equal("Gemmes gratuites", lang.GetText(file, "OFFERWALL"));
				ContextHandler.GetInstance().ResetSingletonModel();
				LangModel next = host.Start<OpeningScreenContext>().GetModel<LangModel>();
				Assert.True(host.RunUntil(() => next.GetLang() != null));
				Assert.NotSame(lang, next);
				Assert.Equal("Gemmes gratuites", next.GetText(next.LoadFileFromName("UI/VideoReward"), "OFFERWALL"));
				PlayerPrefs.DeleteKey(LangConstants.LANG_PREFERENCE_KEY);
			}
		}
	}
}
