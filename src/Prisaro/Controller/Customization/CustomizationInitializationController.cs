using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model.Customization;
using Prisaro.Parser;
using Prisaro.Service;
using UnityEngine;

namespace Prisaro.Controller.Customization
{
	public class CustomizationInitializationController : AbstractController
	{
		private CustomizationModel _customizationModel;
		private LoadAssetService _loadAssetService;

		public override void CreationComplete()
		{
			_customizationModel = GetModel<CustomizationModel>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			int id = evt.id;
			if (id == InitializationEvent.INIT_CUSTOMIZATION_SETS)
			{
				_customizationModel.SetCustomizationSets(new CustomizationSetParser().Parse(Load(CustomizationModel.CUSTOMIZATION_SET_ASSETBUNDLE_MAIN_ASSET_NAME)));
			}
			else if (id == InitializationEvent.INIT_MESHINFOS)
			{
				_customizationModel.SetMeshInfos(new MeshInfosParser().Parse(Load(CustomizationModel.MESHINFOS_ASSETBUNDLE_MAIN_ASSET_NAME)));
			}
			else if (id == InitializationEvent.INIT_TEXTUREINFOS)
			{
				_customizationModel.SetTextureInfos(new TextureInfosParser().Parse(Load(CustomizationModel.TEXTUREINFOS_ASSETBUNDLE_MAIN_ASSET_NAME)));
			}
			else if (id == InitializationEvent.INIT_MATERIALINFOS)
			{
				_customizationModel.SetMaterialInfos(new MaterialInfosParser().Parse(Load(CustomizationModel.MATERIALINFOS_ASSETBUNDLE_MAIN_ASSET_NAME)));
			}
		}

		private string Load(string assetName)
		{
			TextAsset asset = _loadAssetService.LoadTextAsset(CustomizationModel.CUSTOMIZATION_INFO_BUNDLE, assetName);
			string text = asset.text;
			_loadAssetService.DoneWith(assetName);
			return text;
		}
	}
}
