using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Helper;
using Prisaro.Type.Enum;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The customization preview: what it shows (player, horse or rider alone, a buyable horse, a consumable),
	/// the items tried on in each application state (store, gift box ...) by category, and the signals of its
	/// navigation and rotation states.
	/// </summary>
	public class PreviewModel : IModel
	{
		private PreviewEnum _previewType = PreviewEnum.NONE;
		private Dictionary<ApplicationState, Dictionary<ItemMainCategoryType, Dictionary<ItemSubCategoryType, IdentifierWrapper>>> _previewedItems = new Dictionary<ApplicationState, Dictionary<ItemMainCategoryType, Dictionary<ItemSubCategoryType, IdentifierWrapper>>>();

		private Signal<PreviewEnum> _previewTypeUpdated = new Signal<PreviewEnum>();
		private Signal<ApplicationState> _itemPreviewedCleared = new Signal<ApplicationState>();
		private Signal<bool> _previewNavigationStateUpdated = new Signal<bool>();
		private Signal<bool> _previewRotationStateUpdated = new Signal<bool>();

		#region Properties
		public PreviewEnum previewType
		{
			get { return _previewType; }
		}

		/// <summary>Raised with the new preview type, unless it was set delayed.</summary>
		public Signal<PreviewEnum> previewTypeUpdated
		{
			get { return _previewTypeUpdated; }
		}

		/// <summary>Raised with the application state whose previewed items were cleared.</summary>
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

		/// <summary>
		/// Shows this type; forced, even when it is already the type shown. Delayed, the views that show it are
		/// on their way and will read previewType: no signal.
		/// </summary>
		public void SetPreviewType(PreviewEnum previewType, bool force, bool delayed)
		{
			if (_previewType != previewType || force)
			{
				_previewType = previewType;
				if (!delayed)
				{
					_previewTypeUpdated.Execute(previewType);
				}
			}
		}

		#region Previewed items
		/// <summary>The item tried on in this state and category; an invalid wrapper when none.</summary>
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

		/// <summary>
		/// Tries this item on in its category; selected again without forcing, the item tried on is taken off.
		/// </summary>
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

		/// <summary>Takes off every item tried on in this state; tells it when asked to.</summary>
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
			_previewTypeUpdated.Dispose();
			_itemPreviewedCleared.Dispose();
			_previewNavigationStateUpdated.Dispose();
			_previewRotationStateUpdated.Dispose();
		}
	}
}
