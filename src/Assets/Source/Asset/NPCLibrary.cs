using System;
using System.Collections.Generic;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Assets.Source.Asset
{
    public class NPCLibrary : ScriptableObject
    {
        private Dictionary<Assets.Source.Type.Enum.Quest.NPCEnum, NPC> _npcEnumToNpc;
        public List<NPC> npcs = new List<NPC>();

        public NPC GetNPCFromId(Assets.Source.Type.Enum.Quest.NPCEnum npcId)
        {
            if(_npcEnumToNpc == null)
            {
                _npcEnumToNpc = new Dictionary<Assets.Source.Type.Enum.Quest.NPCEnum, NPC>();
                foreach(NPC npc in npcs)
                {
                    _npcEnumToNpc[npc.id] = npc;
                }
            }
            if(_npcEnumToNpc.ContainsKey(npcId))
            {
                return _npcEnumToNpc[npcId];
            }
            else
            {
                return null;
            }
        }
    }
}
