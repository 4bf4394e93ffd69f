/*
 * Stores divine families keyed by uniqueID in a public dictionary. InitializeDivineFamilyModel
 * copies a list into it, with a later entry of the same id replacing an earlier one, then marks
 * the model READY.
 */
using Ownion.Model;
using System.Collections.Generic;
using Prisaro.Type;

namespace Prisaro.Model
{
    public class DivineFamilyModel :AbstractStateModel
    {
        public Dictionary<uint, DivineFamily> _divineFamilies= new Dictionary<uint, DivineFamily>();

        public static readonly string DIVINE_FAMILY_ASSET_BUNDLE_NAME = "JSON/Items/DivineFamilies";

        public DivineFamilyModel()
        {
        }


        public void InitializeDivineFamilyModel(List<DivineFamily> divineFamiles)
        {
            for (int i = 0; i < divineFamiles.Count; i++)
            {
                _divineFamilies[divineFamiles[i].uniqueID] = divineFamiles[i];
            }

            state = ModelState.READY;
        }
    }
}
