using System;
using Prisaro.Type.Enum;
using OwnionLang.Type;
using UnityEngine;

namespace Assets.Source.Asset
{
    [Serializable]
    public class NPC
    {
        public Assets.Source.Type.Enum.Quest.NPCEnum id = Assets.Source.Type.Enum.Quest.NPCEnum.AGREA;
        public string npcNameTranslationVariable = string.Empty;
        [AssetToString(typeof(Sprite))]
        public string avatar;
        public GameObject npcPrefab;
        public GameObject npcOnHorsePrefab;
        public GameObject npcInvisiblePrefab;
        public string npcPrefabPath = string.Empty;
        public string npcOnHorsePrefabPath = string.Empty;
        public string npcInvisiblePrefabPath = string.Empty;
        public TranslationTuple npcTranslationTuple;

        public GameObject GetGameObjectFor(Assets.Source.Type.Enum.Quest.NPCStateEnum state)
        {
            if(state == Assets.Source.Type.Enum.Quest.NPCStateEnum.INVISIBLE)
            {
                return npcInvisiblePrefab;
            }
            if(state == Assets.Source.Type.Enum.Quest.NPCStateEnum.WITH_USER)
            {
                return npcPrefab;
            }
            if(state == Assets.Source.Type.Enum.Quest.NPCStateEnum.ON_HORSE)
            {
                return npcOnHorsePrefab;
            }
            return null;
        }

        public string GetPathFor(Assets.Source.Type.Enum.Quest.NPCStateEnum state)
        {
            if(state == Assets.Source.Type.Enum.Quest.NPCStateEnum.INVISIBLE)
            {
                return npcInvisiblePrefabPath;
            }
            if(state == Assets.Source.Type.Enum.Quest.NPCStateEnum.WITH_USER)
            {
                return npcPrefabPath;
            }
            if(state == Assets.Source.Type.Enum.Quest.NPCStateEnum.ON_HORSE)
            {
                return npcOnHorsePrefabPath;
            }
            return string.Empty;
        }
    }
}
