using UnityEngine;

namespace Prisaro.Asset
{
    public class LightingParameters : ScriptableObject
    {
        [SerializeField] 
        private Color _ambientColor =  Color.white;

        [SerializeField] 
        private Color _ambientModifierColor =  Color.white;

        public Color ambientColor
        {
            get { return _ambientColor; }
            set { _ambientColor = value; }
        }
        
        public Color ambiantModifierColor
        {
            get { return _ambientModifierColor; }
            set { _ambientModifierColor = value; }
        }
    }
}
