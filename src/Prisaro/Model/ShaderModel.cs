using System.Collections.Generic;
using Ownion.Model;
using UnityEngine;

namespace Prisaro.Model
{
	public class ShaderModel : IModel
	{
		public static readonly string WIND_SPEED = "_WindSpeed";
		public static readonly string RAMP_SHADER_PARAM = "_Ramp";
		public static readonly string NAVIGATION_ARROW_DIRECTION = "_ArrowDirection";
		public static readonly string NAVIGATION_ARROW_MVP_MATRIX = "_ArrowMVP";
		public static readonly string SPRITESHEET_PROPERTIES = "_SpriteSheetProperties";
		public static readonly string SPRITESHEET_CURRENT_FRAME = "_SpriteSheetCurrentFrame";
		public static readonly string SCRATCH_TICKET_BACKGROUND = "_Background";
		public static readonly string SCRATCH_TICKET_SYMBOL = "_Symbol";
		public static readonly string SCRATCH_TICKET_FOREGROUND = "_Foreground";
		public static readonly string SCRATCH_TICKET_CONTROL = "_Control";
		public static readonly string PRIMARY_COAT_SHADER_PARAM = "_PrimaryCoat";
		public static readonly string SECONDARY_COAT_SHADER_PARAM = "_SecondaryCoat";
		public static readonly string TERTIARY_COAT_SHADER_PARAM = "_TertiaryCoat";
		public static readonly string COAT_PATTERN_SHADER_PARAM = "_CoatPattern";
		public static readonly string LEGS_PATTERN_SHADER_PARAM = "_LegsPattern";
		public static readonly string STUFF_SHADER_PARAM = "_Stuff";
		public static readonly string HORSE_COMPOSITED_SHADER_PARAM = "_HorseComposited";
		public static readonly string HORSE_COMPOSITED_RAMPS_SHADER_PARAM = "_HorseCompositedRamps";
		public static readonly string RIDER_SHADER_PARAM = "_MainTex";
		public static readonly string RIDER_SKIN_COLOR_PARAM = "_SkinColor";
		public static readonly string RIDER_SKIN_RAMP_SHADER_PARAM = "_SkinRamp";
		public static readonly string RIDER_CLOTHES_RAMP_SHADER_PARAM = "_ClothesRamp";
		public static readonly string RIDER_COMPOSITED_SHADER_PARAM = "_RiderComposited";
		public static readonly string RIDER_COMPOSITED_RAMPS_SHADER_PARAM = "_RiderCompositedRamps";
		public static readonly List<string> HORSE_COMPOSITING_SHADER_PARAMS = new List<string> { PRIMARY_COAT_SHADER_PARAM, SECONDARY_COAT_SHADER_PARAM, TERTIARY_COAT_SHADER_PARAM, COAT_PATTERN_SHADER_PARAM, LEGS_PATTERN_SHADER_PARAM };

		private Dictionary<uint, Material> _compositedMaterials = new Dictionary<uint, Material>();

		public Material GetCompositedMaterial(uint ownerId)
		{
			if (!_compositedMaterials.ContainsKey(ownerId))
			{
				_compositedMaterials.Add(ownerId, new Material());
			}
			return _compositedMaterials[ownerId];
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
