/*
 * Serializable pair naming a translation by the file it lives in and its key.
 */
using UnityEngine;

namespace QuestTool.Text
{
    [System.Serializable]
    public class TranslationTuple
    {
        public string file = string.Empty;
        public string key = string.Empty;
        
        public TranslationTuple()
        {
            
        }

    }
}
