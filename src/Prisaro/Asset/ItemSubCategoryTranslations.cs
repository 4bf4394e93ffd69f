using System.Collections.Generic;
using OwnionLang.Type;
using UnityEngine;
using Prisaro.Type.Enum;
using Prisaro.Type;

namespace Prisaro.Asset
{  
    public class ItemSubCategoryTranslations : ScriptableObject
    {
        [Header("HORSE_COAT_TUPLE")]
        public TranslationTuple HORSE_COAT_TUPLE = new TranslationTuple();
        
        [Header("HORSE_COAT_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_COAT_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("HORSE_COAT_PATTERN_TUPLE")]
        public TranslationTuple HORSE_COAT_PATTERN_TUPLE = new TranslationTuple();
        
        [Header("HORSE_COAT_PATTERN_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_COAT_PATTERN_SINGULAR_TUPLE = new TranslationTuple();

        [Header("HORSE_LEGS_PATTERN_TUPLE")]
        public TranslationTuple HORSE_LEGS_PATTERN_TUPLE = new TranslationTuple();
        
        [Header("HORSE_LEGS_PATTERN_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_LEGS_PATTERN_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("HORSE_MANE_TUPLE")]
        public TranslationTuple HORSE_MANE_TUPLE = new TranslationTuple();
        
        [Header("HORSE_MANE_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_MANE_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("HORSE_MASK_TUPLE")]
        public TranslationTuple HORSE_MASK_TUPLE = new TranslationTuple();
        
        [Header("HORSE_MASK_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_MASK_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("HORSE_REINS_TUPLE")]
        public TranslationTuple HORSE_REINS_TUPLE = new TranslationTuple();
        
        [Header("HORSE_REINS_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_REINS_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("HORSE_SADDLE_TUPLE")]
        public TranslationTuple HORSE_SADDLE_TUPLE = new TranslationTuple();
        
        [Header("HORSE_SADDLE_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_SADDLE_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("HORSE_SADDLE_CLOTH_TUPLE")]
        public TranslationTuple HORSE_SADDLE_CLOTH_TUPLE = new TranslationTuple();
        
        [Header("HORSE_SADDLE_CLOTH_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_SADDLE_CLOTH_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("HORSE_SOCKS_TUPLE")]
        public TranslationTuple HORSE_SOCKS_TUPLE = new TranslationTuple();
        
        [Header("HORSE_SOCKS_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_SOCKS_SINGULAR_TUPLE = new TranslationTuple();

        [Header("HORSE_TAIL_TUPLE")]
        public TranslationTuple HORSE_TAIL_TUPLE = new TranslationTuple();
        
        [Header("HORSE_TAIL_SINGULAR_TUPLE")]
        public TranslationTuple HORSE_TAIL_SINGULAR_TUPLE = new TranslationTuple();
        
        
        [Header("RIDER_BOOTS_TUPLE")]
        public TranslationTuple RIDER_BOOTS_TUPLE = new TranslationTuple();
        
        [Header("RIDER_BOOTS_SINGULAR_TUPLE")]
        public TranslationTuple RIDER_BOOTS_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("RIDER_GLOVES_TUPLE")]
        public TranslationTuple RIDER_GLOVES_TUPLE = new TranslationTuple();
        
        [Header("RIDER_GLOVES_SINGULAR_TUPLE")]
        public TranslationTuple RIDER_GLOVES_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("RIDER_HAIR_TUPLE")]
        public TranslationTuple RIDER_HAIR_TUPLE = new TranslationTuple();
        
        [Header("RIDER_HAIR_SINGULAR_TUPLE")]
        public TranslationTuple RIDER_HAIR_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("RIDER_HAT_TUPLE")]
        public TranslationTuple RIDER_HAT_TUPLE = new TranslationTuple();
        
        [Header("RIDER_HAT_SINGULAR_TUPLE")]
        public TranslationTuple RIDER_HAT_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("RIDER_PANTS_TUPLE")]
        public TranslationTuple RIDER_PANTS_TUPLE = new TranslationTuple();
        
        [Header("RIDER_PANTS_SINGULAR_TUPLE")]
        public TranslationTuple RIDER_PANTS_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("RIDER_FACE_TUPLE")]
        public TranslationTuple RIDER_FACE_TUPLE = new TranslationTuple();
        
        [Header("RIDER_FACE_SINGULAR_TUPLE")]
        public TranslationTuple RIDER_FACE_SINGULAR_TUPLE = new TranslationTuple();
        
        [Header("RIDER_TORSO_TUPLE")]
        public TranslationTuple RIDER_TORSO_TUPLE = new TranslationTuple();
        
        [Header("RIDER_TORSO_SINGULAR_TUPLE")]
        public TranslationTuple RIDER_TORSO_SINGULAR_TUPLE = new TranslationTuple();
        
        
        [Header("SUBCATEGORY_NONE_TUPLE")]
        public TranslationTuple SUBCATEGORY_NONE_TUPPLE = new TranslationTuple();
        
        public Dictionary<InventoryUISubState, TranslationTuple> translationKeysByInventorySubState 
            = new Dictionary<InventoryUISubState, TranslationTuple>();
        
        public Dictionary<InventoryUISubState, TranslationTuple> singularTranslationKeysByInventorySubState 
            = new Dictionary<InventoryUISubState, TranslationTuple>();
        
        public Dictionary<ItemSubCategoryType, TranslationTuple> translationKeysByItemCategory 
            = new Dictionary<ItemSubCategoryType, TranslationTuple>();
        
        public Dictionary<ItemSubCategoryType, TranslationTuple> singualrTranslationKeysByItemCategory 
            = new Dictionary<ItemSubCategoryType, TranslationTuple>();

        
        public ItemSubCategoryTranslations()
        {
            BuildMaps();
        }

        private void OnEnable()
        {
            translationKeysByInventorySubState.Clear();
            singularTranslationKeysByInventorySubState.Clear();
            translationKeysByItemCategory.Clear();
            singualrTranslationKeysByItemCategory.Clear();
            BuildMaps();
        }

        private void BuildMaps()
        {
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_COAT , HORSE_COAT_TUPLE);
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_COAT_PATTERN , HORSE_COAT_PATTERN_TUPLE);
            
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_LEGS_PATTERN , HORSE_LEGS_PATTERN_TUPLE);
            
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_MANE , HORSE_MANE_TUPLE);
            
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_MASK , HORSE_MASK_TUPLE);
            
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_REINS , HORSE_REINS_TUPLE);
            
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_SADDLE , HORSE_SADDLE_TUPLE);
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_SADDLE_CLOTH , HORSE_SADDLE_CLOTH_TUPLE);
            
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_SOCKS , HORSE_SOCKS_TUPLE);
            translationKeysByInventorySubState.Add( InventoryUISubState.HORSE_TAIL , HORSE_TAIL_TUPLE);
            
            translationKeysByInventorySubState.Add( InventoryUISubState.RIDER_BOOTS , RIDER_BOOTS_TUPLE);
            translationKeysByInventorySubState.Add( InventoryUISubState.RIDER_GLOVES , RIDER_GLOVES_TUPLE);
            translationKeysByInventorySubState.Add( InventoryUISubState.RIDER_HAIR , RIDER_HAIR_TUPLE);
            translationKeysByInventorySubState.Add( InventoryUISubState.RIDER_HAT , RIDER_HAT_TUPLE);
            translationKeysByInventorySubState.Add( InventoryUISubState.RIDER_PANTS , RIDER_PANTS_TUPLE);
            translationKeysByInventorySubState.Add( InventoryUISubState.RIDER_FACE , RIDER_FACE_TUPLE);
            translationKeysByInventorySubState.Add( InventoryUISubState.RIDER_TORSO , RIDER_TORSO_TUPLE);

            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_COAT , HORSE_COAT_SINGULAR_TUPLE);
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_COAT_PATTERN , HORSE_COAT_PATTERN_SINGULAR_TUPLE);
            
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_LEGS_PATTERN , HORSE_LEGS_PATTERN_SINGULAR_TUPLE);
            
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_MANE , HORSE_MANE_SINGULAR_TUPLE);
            
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_MASK , HORSE_MASK_SINGULAR_TUPLE);
            
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_REINS , HORSE_REINS_SINGULAR_TUPLE);
            
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_SADDLE , HORSE_SADDLE_SINGULAR_TUPLE);
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_SADDLE_CLOTH , HORSE_SADDLE_CLOTH_SINGULAR_TUPLE);
            
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_SOCKS , HORSE_SOCKS_SINGULAR_TUPLE);
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.HORSE_TAIL , HORSE_TAIL_SINGULAR_TUPLE);
            
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.RIDER_BOOTS , RIDER_BOOTS_SINGULAR_TUPLE);
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.RIDER_GLOVES , RIDER_GLOVES_SINGULAR_TUPLE);
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.RIDER_HAIR , RIDER_HAIR_SINGULAR_TUPLE);
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.RIDER_HAT , RIDER_HAT_SINGULAR_TUPLE);
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.RIDER_PANTS , RIDER_PANTS_SINGULAR_TUPLE);
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.RIDER_FACE , RIDER_FACE_SINGULAR_TUPLE);
            singularTranslationKeysByInventorySubState.Add( InventoryUISubState.RIDER_TORSO , RIDER_TORSO_SINGULAR_TUPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.PRIMARY_COAT , HORSE_COAT_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.COAT_PATTERN , HORSE_COAT_PATTERN_TUPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.LEGS_PATTERN , HORSE_LEGS_PATTERN_TUPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.MANE , HORSE_MANE_TUPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.MASK , HORSE_MASK_TUPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.REINS , HORSE_REINS_TUPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.SADDLE , HORSE_SADDLE_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.SADDLE_CLOTH , HORSE_SADDLE_CLOTH_TUPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.SOCKS , HORSE_SOCKS_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.TAIL , HORSE_TAIL_TUPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.BOOTS , RIDER_BOOTS_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.GLOVES , RIDER_GLOVES_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.HAIR_CUT , RIDER_HAIR_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.HAT , RIDER_HAT_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.PANT , RIDER_PANTS_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.FACE , RIDER_FACE_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.TORSO , RIDER_TORSO_TUPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.NONE , SUBCATEGORY_NONE_TUPPLE);
            
            translationKeysByItemCategory.Add( ItemSubCategoryType.SECONDARY_COAT , HORSE_COAT_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.TERTIARY_COAT , HORSE_COAT_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.MANE_COLOR , HORSE_MANE_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.TAIL_COLOR , HORSE_TAIL_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.HAIR_COLOR , RIDER_HAIR_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.HAT_COLOR , RIDER_HAT_TUPLE);
            translationKeysByItemCategory.Add( ItemSubCategoryType.SKIN , RIDER_FACE_TUPLE);
            
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.PRIMARY_COAT , HORSE_COAT_SINGULAR_TUPLE);
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.COAT_PATTERN , HORSE_COAT_PATTERN_SINGULAR_TUPLE);
            
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.LEGS_PATTERN , HORSE_LEGS_PATTERN_SINGULAR_TUPLE);
            
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.MANE , HORSE_MANE_SINGULAR_TUPLE);
            
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.MASK , HORSE_MASK_SINGULAR_TUPLE);
            
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.REINS , HORSE_REINS_SINGULAR_TUPLE);
            
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.SADDLE , HORSE_SADDLE_SINGULAR_TUPLE);
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.SADDLE_CLOTH , HORSE_SADDLE_CLOTH_SINGULAR_TUPLE);
            
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.SOCKS , HORSE_SOCKS_SINGULAR_TUPLE);
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.TAIL , HORSE_TAIL_SINGULAR_TUPLE);
            
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.BOOTS , RIDER_BOOTS_SINGULAR_TUPLE);
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.GLOVES , RIDER_GLOVES_SINGULAR_TUPLE);
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.HAIR_CUT , RIDER_HAIR_SINGULAR_TUPLE);
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.HAT , RIDER_HAT_SINGULAR_TUPLE);
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.PANT , RIDER_PANTS_SINGULAR_TUPLE);
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.FACE , RIDER_FACE_SINGULAR_TUPLE);
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.TORSO , RIDER_TORSO_SINGULAR_TUPLE);
            
            singualrTranslationKeysByItemCategory.Add( ItemSubCategoryType.NONE , SUBCATEGORY_NONE_TUPPLE);
        }
    }
}
