using System.Collections.Generic;
using Prisaro.Type.Enum;
using OwnionLang.Type;
using UnityEngine;

namespace Prisaro.Asset
{  
    public class MapTranslations : ScriptableObject
    {
        [Header("TUTORIAL")]
        public TranslationTuple TUTORIAL_TUPLE = new TranslationTuple();
        
        [Header("COAST")]
        public TranslationTuple COAST_TUPLE = new TranslationTuple();
		
        [Header("PLAIN")]
        public TranslationTuple PLAIN_TUPLE = new TranslationTuple();
        
        [Header("CANYON")]
        public TranslationTuple CANYON_TUPLE = new TranslationTuple();
		
        [Header("FOREST")]
        public TranslationTuple FOREST_TUPLE = new TranslationTuple();
		
        [Header("MOUNTAIN")]
        public TranslationTuple MOUNTAIN_TUPLE = new TranslationTuple();

        private List<TranslationTuple> _translationList = new List<TranslationTuple>();
        
        public List<TranslationTuple> translationList
        {
            get { return _translationList; }
        }
          
        public MapTranslations()
        {
            BuildList();
        }

        private void OnEnable()
        {
            _translationList.Clear();
            BuildList();
        }

        private void BuildList()
        {
            _translationList.Add(COAST_TUPLE);
            _translationList.Add(PLAIN_TUPLE);
            _translationList.Add(CANYON_TUPLE);
            _translationList.Add(FOREST_TUPLE);
            _translationList.Add(MOUNTAIN_TUPLE);
            _translationList.Add(TUTORIAL_TUPLE);
        }
    }
}
