using System.Collections.Generic;
using Assets.Source.Asset;
using OwnionLang.Model;
using Prisaro.Type;
using Prisaro.View;
using QuestTool.Enum;
using QuestTool.Type;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.View.Popup.Components
{
	public class QuestRequirementsView : MonoBehaviour
	{
		public Text jumpValue;
		public Text speedValue;
		public Text staminaValue;
		public Text stampsValue;
		public QuestSpriteLibrary spriteLibrary;

		public void SetQuest(StatRequirements requirements, int requirePSMask, Horse horse, LangModel langModel, bool ridden)
		{
			bool available = !ridden || !horse.isInTraining;
			SetStat(jumpValue, requirements.jump, available ? horse.jump : -1);
			SetStat(speedValue, requirements.speed, available ? horse.speed : -1);
			SetStat(staminaValue, requirements.stamina, available ? horse.stamina : -1);

			List<string> stamps = new List<string>();
			for (int i = 0; i < 31; i++)
			{
				if ((1 << i & requirePSMask) != 0)
				{
					PersonalityStampEnum stamp = (PersonalityStampEnum)(1 << i);
					stamps.Add(langModel.GetText(langModel.LoadFileFromName(spriteLibrary.psToTraduction[stamp].file), spriteLibrary.psToTraduction[stamp].key));
				}
			}
			stampsValue.text = string.Join(", ", stamps.ToArray());
			stampsValue.color = (~requirePSMask | horse.stampMask) == -1 ? StandardPopup.REQUIREMENTS_VALIDATE_COLOR : StandardPopup.REQUIREMENTS_UNVALIDATE_COLOR;
			stampsValue.gameObject.SetActive(requirePSMask != 0);
		}

		private void SetStat(Text value, int requirement, int level)
		{
			value.text = requirement.ToString();
			value.color = level >= requirement ? StandardPopup.REQUIREMENTS_VALIDATE_COLOR : StandardPopup.REQUIREMENTS_UNVALIDATE_COLOR;
		}
	}
}
