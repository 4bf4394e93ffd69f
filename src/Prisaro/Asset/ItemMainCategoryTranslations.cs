using System.Collections.Generic;
using OwnionLang.Type;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Asset
{
	public class ItemMainCategoryTranslations : ScriptableObject
	{
		[Header("CONSUMABLE_TUPLE")]
		public TranslationTuple CONSUMABLE_TUPLE = new TranslationTuple();

		[Header("HORSE_TUPLE")]
		public TranslationTuple HORSE_TUPLE = new TranslationTuple();

		[Header("HORSE_ITEM_TUPLE")]
		public TranslationTuple HORSE_ITEM_TUPLE = new TranslationTuple();

		[Header("RIDER_ITEM_TUPLE")]
		public TranslationTuple RIDER_ITEM_TUPLE = new TranslationTuple();

		[Header("TREASURE_TUPLE")]
		public TranslationTuple TREASURE_TUPLE = new TranslationTuple();

		public Dictionary<ItemMainCategoryType, TranslationTuple> translationKeysByItemCategory
			= new Dictionary<ItemMainCategoryType, TranslationTuple>();

		public ItemMainCategoryTranslations()
		{
			BuildMap();
		}

		private void OnEnable()
		{
			translationKeysByItemCategory.Clear();
			BuildMap();
		}

		private void BuildMap()
		{
			translationKeysByItemCategory.Add(ItemMainCategoryType.CONSUMABLE, CONSUMABLE_TUPLE);
			translationKeysByItemCategory.Add(ItemMainCategoryType.HORSE, HORSE_TUPLE);
			translationKeysByItemCategory.Add(ItemMainCategoryType.HORSE_ITEM, HORSE_ITEM_TUPLE);
			translationKeysByItemCategory.Add(ItemMainCategoryType.RIDER_ITEM, RIDER_ITEM_TUPLE);
			translationKeysByItemCategory.Add(ItemMainCategoryType.TREASURE, TREASURE_TUPLE);
		}
	}
}
