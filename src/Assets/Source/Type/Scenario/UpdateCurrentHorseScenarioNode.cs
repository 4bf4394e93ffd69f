/*
 * Temporarily disguises the player's current horse by forcing its skill levels and outfit, and
 * Clean undoes both. Execute finds the horse's CustomizationMediator among the player actor's
 * children and flags the horse as disguised. UpdateLevels then saves the horse's real skill points
 * and dispatches the differences needed to reach the configured levels, and UpdateCustomization
 * dispatches the configured items. Clean dispatches the opposite differences and an empty
 * customization. Because Clean reads _horse and _service, Execute must have run first.
 */
using System.Collections.Generic;
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Mediator.Customization;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Type;
using Prisaro.Type.Customization;
using Prisaro.Type.Enum;
using Ownion.Event;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Type.Scenario
{
    public class UpdateCurrentHorseScenarioNode : ScenarioNode
    {
        /// <summary>
        /// Skill points the horse had before the disguise, restored by CleanLevels.
        /// </summary>
        private int _speedSkillPoint;
        private int _jumpSkillPoint;
        private int _staminaSkillPoint;
        private ScenarioService _service;
        private Horse _horse;
        private CustomizationMediator _customizationMediator;

        public int levelForSpeed = 1;
        public int levelForJump = 1;
        public int levelForStamina = 1;
        
        /// <summary>
        /// One item id per horse subcategory, in HORSE_SUBCATEGORIES order; 0 leaves that slot out.
        /// </summary>
        public List<uint> itemIds = new List<uint>();
        /// <summary>
        /// Replacement ids for the primary, secondary and tertiary coat, in that order, used when
        /// the configured coat is already worn.
        /// </summary>
        public List<uint> itemIdsFallback = new List<uint>();

        public UpdateCurrentHorseScenarioNode()
        {
            _scenarioType = ScenarioType.UPDATE_CURRENT_HORSE;
            itemIds.Clear();
            itemIdsFallback.Clear();
            for (int i = 0; i < ItemSubCategoryTypeHelper.HORSE_SUBCATEGORIES.Count; i++)
            {
                itemIds.Add(0);
            }

            for (int i = 0; i < 3; i++)
            {
                itemIdsFallback.Add(0);
            }
        }

        public static Nodable Create()
        {
            var target = new UpdateCurrentHorseScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = target;

            target.type = (int)ScenarioType.UPDATE_CURRENT_HORSE;
            
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            _service = service;
            _horse = _service.GetModel<HorsesModel>().GetCurrentHorse();

            var playerAgent = _service.GetModel<PlayerModel>().agent;
            // If no mediator matches the horse id, _customizationMediator keeps its previous
            // value.
            var horseCustomizations = playerAgent.actor.gameObject.GetComponentsInChildren<CustomizationMediator>();
            for (int i = 0; i < horseCustomizations.Length; i++)
            {
                if (horseCustomizations[i].ownerId == _horse.id)
                {
                    _customizationMediator = horseCustomizations[i];
                    break;
                }
            }

            _horse.isDisguised = true;
            _service.GetModel<HorsesModel>().horseDisguisedChanged.Execute(true);

            UpdateLevels();
            UpdateCustomization();

            actionTerminate.Execute(new Tuple<int, int>((int)TerminateType.COMPLETE, nodeId));
        }

        public override void Clean(AbstractQuest quest)
        {
            CleanLevels();
            CleanCustomization();

            _horse.isDisguised = false;
            _service.GetModel<HorsesModel>().horseDisguisedChanged.Execute(false);
        }

        /// <summary>
        /// Example: if the target level maps to 10 points and the horse has 4, UPDATE_SKILL
        /// receives +6.
        /// </summary>
        private void UpdateLevels()
        {
            _speedSkillPoint = _horse.speedSkillPoint;
            _jumpSkillPoint = _horse.jumpSkillPoint;
            _staminaSkillPoint = _horse.staminaSkillPoint;

            int diffSpeedSkillPoint = Horse.GetSkillPointFromLevel(levelForSpeed) - _horse.speedSkillPoint;
            int diffJumpSkillPoint = Horse.GetSkillPointFromLevel(levelForJump) - _horse.jumpSkillPoint;
            int diffStaminaSkillPoint = Horse.GetSkillPointFromLevel(levelForStamina) - _horse.staminaSkillPoint;

            _service.Dispatcher.Dispatch(new HorseEvent(HorseEvent.UPDATE_SKILL, _horse, diffSpeedSkillPoint, diffJumpSkillPoint, diffStaminaSkillPoint));
            _service.Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.UPDATE_STATS, true));
        }

        /// <summary>
        /// The difference is taken against the horse's points now, so with 4 saved and 10 now it
        /// sends -6, aiming back at the saved value whatever changed in between.
        /// </summary>
        private void CleanLevels()
        {
            int diffSpeedSkillPoint = _speedSkillPoint - _horse.speedSkillPoint;
            int diffJumpSkillPoint = _jumpSkillPoint - _horse.jumpSkillPoint;
            int diffStaminaSkillPoint = _staminaSkillPoint - _horse.staminaSkillPoint;

            _service.Dispatcher.Dispatch(new HorseEvent(HorseEvent.UPDATE_SKILL, _horse, diffSpeedSkillPoint, diffJumpSkillPoint, diffStaminaSkillPoint));
            _service.Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.UPDATE_STATS, true));
        }

        private void UpdateCustomization()
        {
            var itemIdsInUse = new List<uint>();

            var model = _service.GetModel<InventoryModel>();
            var assets = _service.GetModel<CustomizationModel>().GetItemAssets(new CustomizationOwner(_customizationMediator, _horse.id));
            // Item ids already worn on the horse, so the disguise can differ from its current
            // look.
            foreach (var kvp in assets)
            {
                itemIdsInUse.Add(kvp.Value.itemId);
            }

            var items = new List<Item>();

            for (int i=0; i < itemIds.Count; i++)
            {
                var customItemId = itemIds[i];
                // A coat already worn is swapped for its fallback; other subcategories keep the
                // same id.
                if (itemIdsInUse.Contains(customItemId))
                {
                    switch(ItemSubCategoryTypeHelper.HORSE_SUBCATEGORIES[i])
                    {
                        case ItemSubCategoryType.PRIMARY_COAT:
                            customItemId = itemIdsFallback[0];
                            break;
                        
                        case ItemSubCategoryType.SECONDARY_COAT:
                            customItemId = itemIdsFallback[1];
                            break;
                        
                        case ItemSubCategoryType.TERTIARY_COAT:
                            customItemId = itemIdsFallback[2];
                            break;
                    }
                }
                
                // A zero id, whether configured or from a fallback, skips the slot.
                if (customItemId != 0)
                {
                    var item = model.GetItemById(customItemId);
                    items.Add(item);
                }
            }
            _service.Dispatcher.Dispatch(new CustomizationEvent(CustomizationEvent.START_CUSTOMIZATION, new CustomizationOwner(_customizationMediator, _horse.id), items, false));
        }

        private void CleanCustomization()
        {
            // Sends the owner with item id 0 instead of an item list.
            _service.Dispatcher.Dispatch(new CustomizationEvent(CustomizationEvent.START_CUSTOMIZATION, new CustomizationOwner(_customizationMediator, _horse.id), 0u));
        }
    }
}
