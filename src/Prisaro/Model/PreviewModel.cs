using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Helper;
using Prisaro.Type.Enum;
using Signal;

namespace Prisaro.Model
{
	public class PreviewModel : IModel
	{
		private PreviewEnum _previewType = PreviewEnum.NONE;
		private Dictionary<ApplicationState, Dictionary<ItemMainCategoryType, Dictionary<ItemSubCategoryType, IdentifierWrapper>>> _previewedItems = new Dictionary<ApplicationState, Dictionary<ItemMainCategoryType, Dictionary<ItemSubCategoryType, IdentifierWrapper>>>();

		private Signal<ApplicationState> _itemPreviewedCleared = new Signal<ApplicationState>();
		private Signal<bool> _previewNavigationStateUpdated = new Signal<bool>();
		private Signal<bool> _previewRotationStateUpdated = new Signal<bool>();

		#region Properties
		public Signal<ApplicationState> itemPreviewedCleared
		{
			get { return _itemPreviewedCleared; }
		}

		public Signal<bool> previewNavigationStateUpdated
		{
			get { return _previewNavigationStateUpdated; }
		}

		public Signal<bool> previewRotationStateUpdated
		{
			get { return _previewRotationStateUpdated; }
		}
		#endregion

		public void SetPreviewType(PreviewEnum previewType, bool force, bool delayed)
		{
			if (_previewType != previewType || force)
			{
				_previewType = previewType;
			}
		}

		#region Previewed items
		public IdentifierWrapper GetPreviewedItemId(ApplicationState applicationState, ItemMainCategoryType mainCategory, ItemSubCategoryType subCategory)
		{
			Dictionary<ItemMainCategoryType, Dictionary<ItemSubCategoryType, IdentifierWrapper>> byMainCategory;
			Dictionary<ItemSubCategoryType, IdentifierWrapper> bySubCategory;
			IdentifierWrapper itemId;
			if (_previewedItems.TryGetValue(applicationState, out byMainCategory)
				&& byMainCategory.TryGetValue(mainCategory, out bySubCategory)
				&& bySubCategory.TryGetValue(subCategory, out itemId))
			{
				return itemId;
			}
			return new IdentifierWrapper();
		}

		public void SetItemPreviewedId(ApplicationState applicationState, ItemMainCategoryType mainCategory, ItemSubCategoryType subCategory, IdentifierWrapper itemIdWrapper, bool forceSelection)
		{
			Dictionary<ItemMainCategoryType, Dictionary<ItemSubCategoryType, IdentifierWrapper>> byMainCategory;
			if (!_previewedItems.TryGetValue(applicationState, out byMainCategory))
			{
				byMainCategory = new Dictionary<ItemMainCategoryType, Dictionary<ItemSubCategoryType, IdentifierWrapper>>();
				_previewedItems[applicationState] = byMainCategory;
			}
			Dictionary<ItemSubCategoryType, IdentifierWrapper> bySubCategory;
			if (!byMainCategory.TryGetValue(mainCategory, out bySubCategory))
			{
				bySubCategory = new Dictionary<ItemSubCategoryType, IdentifierWrapper>();
				byMainCategory[mainCategory] = bySubCategory;
			}
			IdentifierWrapper previewed;
			if (!forceSelection && bySubCategory.TryGetValue(subCategory, out previewed) && previewed.isValid && previewed.id == itemIdWrapper.id)
			{
				bySubCategory.Remove(subCategory);
			}
			else
			{
				bySubCategory[subCategory] = itemIdWrapper;
			}
		}

		public void ResetAllItemsPreviewed(ApplicationState applicationState, bool triggerSignal)
		{
			_previewedItems.Remove(applicationState);
			if (triggerSignal)
			{
				_itemPreviewedCleared.Execute(applicationState);
			}
		}
		#endregion

		public void Reset()
		{
		}

		public void Destroy()
		{
			_itemPreviewedCleared.Dispose();
			_previewNavigationStateUpdated.Dispose();
			_previewRotationStateUpdated.Dispose();
		}
	}
}
