using System.Collections.Generic;
using Assets.Source.Type.Enum;
using OwnionLang.Type;
using QuestTool.Enum;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Asset
{
    [System.Serializable]
    public class PSSprite
    {
        public Sprite sprite;
        public PersonalityStampEnum stamp = PersonalityStampEnum.SHALLOW_WATER;
        public TranslationTuple traduction = new TranslationTuple();
    }
    
    [System.Serializable]
    public class ChallengeSprite
    {
        public Sprite sprite;
        public QuestType challengeType = QuestType.NONE;
    }

    [System.Serializable]
    public class CustomPlaceSprite
    {
        public Sprite sprite;
        public CustomPlaceEnum customPlace = CustomPlaceEnum.NONE;
    }
    
    public class QuestSpriteLibrary : ScriptableObject
    {
        private Dictionary<QuestType, Sprite> _challengeToSprite;
        private Dictionary<PersonalityStampEnum, Sprite> _psToSprite;
        private Dictionary<PersonalityStampEnum, TranslationTuple> _psToTraduction;
        private Dictionary<CustomPlaceEnum, Sprite> _customPlaceToSprite;
        public List<PSSprite> psSprites = new List<PSSprite>();
        public List<ChallengeSprite> challengeSprites = new List<ChallengeSprite>();
        public List<CustomPlaceSprite> customPlaceSprites = new List<CustomPlaceSprite>();

        public Dictionary<QuestType, Sprite> challengeToSprite
        {
            get
            {
                if(_challengeToSprite == null)
                {
                    _challengeToSprite = new Dictionary<QuestType, Sprite>();
                    foreach(ChallengeSprite challengeSprite in challengeSprites)
                    {
                        _challengeToSprite[challengeSprite.challengeType] = challengeSprite.sprite;
                    }
                }
                return _challengeToSprite;
            }
        }

        public Dictionary<PersonalityStampEnum, Sprite> psToSprite
        {
            get
            {
                if(_psToSprite == null)
                {
                    _psToSprite = new Dictionary<PersonalityStampEnum, Sprite>();
                    _psToTraduction = new Dictionary<PersonalityStampEnum, TranslationTuple>();
                    foreach(PSSprite psSprite in psSprites)
                    {
                        _psToSprite[psSprite.stamp] = psSprite.sprite;
                        _psToTraduction[psSprite.stamp] = psSprite.traduction;
                    }
                }
                return _psToSprite;
            }
        }
        
        public Dictionary<PersonalityStampEnum, TranslationTuple> psToTraduction
        {
            get
            {
                if(_psToTraduction == null)
                {
                    _psToSprite = new Dictionary<PersonalityStampEnum, Sprite>();
                    _psToTraduction = new Dictionary<PersonalityStampEnum, TranslationTuple>();
                    foreach(PSSprite psSprite in psSprites)
                    {
                        _psToSprite[psSprite.stamp] = psSprite.sprite;
                        _psToTraduction[psSprite.stamp] = psSprite.traduction;
                    }
                }
                return _psToTraduction;
            }
        }

        public Dictionary<CustomPlaceEnum, Sprite> customPlaceToSprite
        {
            get
            {
                if(_customPlaceToSprite == null)
                {
                    _customPlaceToSprite = new Dictionary<CustomPlaceEnum, Sprite>();
                    foreach(CustomPlaceSprite customPlaceSprite in customPlaceSprites)
                    {
                        _customPlaceToSprite[customPlaceSprite.customPlace] = customPlaceSprite.sprite;
                    }
                }
                return _customPlaceToSprite;
            }
        }
    }
}
