using System.Collections.Generic;
using Ownion.Event;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class InventoryTests
	{
		private CustomizationContext _customizationContext;

		private void SceneLoadedHandler(Scene scene, LoadSceneMode mode)
		{
			if (scene.name == "FirstCustomizationScene")
			{
				_customizationContext = new GameObject(scene.name).AddComponent<CustomizationContext>();
			}
		}

		private CustomizationContext EnterFirstCustomization(GameHost host)
		{
			MainContext context = host.EnterMap();
			SceneManager.sceneLoaded += SceneLoadedHandler;
			context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.FIRST_CUSTOMIZATION));
			Assert.True(host.RunUntil(() => _customizationContext != null));
			SceneManager.sceneLoaded -= SceneLoadedHandler;
			return _customizationContext;
		}

		[Fact]
		public void TheFirstCustomizationChoosesTheGenderStepsSkipsTheRiderAndEnds()
		{
			using (GameHost host = new GameHost())
			{
				CustomizationContext context = EnterFirstCustomization(host);
				GameServer.Player player = host.server.game.players[0];
				FirstCustomizationModel steps = context.GetModel<FirstCustomizationModel>();
				List<bool> skipped = new List<bool>();
				List<bool> ended = new List<bool>();
				steps.riderSkipped.Bind(skipped.Add);
				steps.ended.Bind(ended.Add);
				steps.riderStepsSubStates.AddRange(new[] { InventoryUISubState.RIDER_FACE, InventoryUISubState.RIDER_HAIR, InventoryUISubState.RIDER_TORSO });

				context.dispatcher.Dispatch(new GenderEvent(GenderEvent.CHANGE_GENDER, 1));
				context.dispatcher.Dispatch(new FirstCustomizationEvent(FirstCustomizationEvent.NEXT_STEP));
				Assert.Equal(1, steps.currentStepIdx);
				context.dispatcher.Dispatch(new FirstCustomizationEvent(FirstCustomizationEvent.SKIP_RIDER));
				context.dispatcher.Dispatch(new FirstCustomizationEvent(FirstCustomizationEvent.RIDER_SKIPPED));
				Assert.Equal(3, steps.currentStepIdx);
				context.dispatcher.Dispatch(new FirstCustomizationEvent(FirstCustomizationEvent.ENDED));

				Assert.Equal(new[] { true }, skipped);
				Assert.Equal(new[] { true }, ended);
				Assert.True(host.RunUntil(() => (int)player.profile["gender"] == 1));
				Assert.Equal(ApplicationState.SELECT_GENDER, context.GetModel<ApplicationModel>().applicationState);
			}
		}
	}
}
