/*
 * Bakes the textures of horse and rider renderers into single textures. CompositeHorseTexture
 * copies the listed shader textures onto a compositing quad, renders a camera into a temporary
 * square render texture and reads the result back. CompositeRiderTexture uses CopyTexImage2D to
 * copy one grid region for each rider sub-category into a single texture. Both methods return new
 * textures that the caller owns.
 */
using System;
using System.Collections.Generic;
using Avocadow.Perf;
using Ownion.Service;
using Avocadow.Interp;
using Prisaro.Model;
using Prisaro.Type;
using Avocadow.Core;
using Prisaro.RenderTools;
using UnityEngine;
using Prisaro.Type.Enum;
using Ownion.Model;

namespace Prisaro.Service
{
	public class CompositingService : AbstractService
	{
		public CompositingService() : base() 
		{
		}

		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		public override void Update()
		{
		}

		public override void Stop()
		{
		}

		public Texture2D CompositeHorseTexture(Camera compositingCamera, Renderer compositingQuadRenderer, Renderer renderer, List<string> shaderTextureParams)
		{
			for (int i = 0; i < shaderTextureParams.Count; i++)
			{
				// Because this is the quad's shared material, the copied textures stay on it after
				// this call until the next call overwrites them.
				compositingQuadRenderer.sharedMaterial.SetTexture(shaderTextureParams[i], renderer.material.GetTexture(shaderTextureParams[i]));
			}

			float cameraAspect = compositingCamera.aspect;
			// The first parameter sets the output size, so the list must not be empty. A texture
			// 1024 wide gives a 1024×1024 result with a 24-bit depth buffer.
			int resolution = renderer.material.GetTexture(shaderTextureParams[0]).width;

			RenderTexture renderTexture = new RenderTexture(resolution, resolution, 24);
			compositingCamera.targetTexture = renderTexture;
			// resolution / resolution is 1, which matches the square render texture; the camera's
			// own aspect is restored after the pixels are read.
			compositingCamera.aspect = (float)resolution / (float)resolution;
			compositingCamera.Render();

			Texture2D mytexture = new Texture2D(resolution, resolution, TextureFormat.ARGB32, false);
			// ReadPixels reads from the active render texture, so it is set here and cleared
			// afterwards.
			RenderTexture.active = renderTexture;
			mytexture.ReadPixels(new Rect(0, 0, resolution, resolution), 0, 0);
			mytexture.Apply();

			RenderTexture.active = null;
			UnityEngine.Object.Destroy(renderTexture);
			renderTexture = null;

			compositingCamera.targetTexture = null;
			compositingCamera.aspect = cameraAspect;

			return mytexture;
		}

		public Texture2D CompositeRiderTexture(Dictionary<ItemSubCategoryType, Renderer> renderers)
		{
			Texture2D riderTexture = new Texture2D(CompositingModel.COMPOSITED_RIDER_TEXTURE_RESOLUTION, CompositingModel.COMPOSITED_RIDER_TEXTURE_RESOLUTION, TextureFormat.ARGB32, false);
			Texture2D texture = null;
			Vector4 params_ = Vector4.zero;

			foreach (KeyValuePair<ItemSubCategoryType, Renderer> entry in renderers)
			{
				// x and y give the region's origin and z and w give its size, all as fractions of
				// the texture size.
				params_ = TextureGrid.GetItemSubCategoryGridInfos(entry.Key);

				texture = (Texture2D)entry.Value.material.GetTexture(ShaderModel.RIDER_SHADER_PARAM);
				// Source and target use the same region, so each part lands where it sits in its
				// own texture.
				CopyTexImage2D(texture, riderTexture, params_.x, params_.y, params_.x, params_.y, params_.z, params_.w, true);
			}

			return riderTexture;
		}

		private void CopyTexImage2D(Texture2D source, Texture2D target, float fromX, float fromY, float toX, float toY, float width, float height, bool forceRGBChannels)
		{
	        // For example, width 0.25 and fromX 0.5 on a source 1024 wide copy 256 columns
	        // starting at column 512.
	        int cropWidth = (int)(width * source.width);
	        int cropHeight = (int)(height * source.height);

	        Color[] pixels = source.GetPixels((int)(fromX * source.width), (int)(fromY * source.height), cropWidth, cropHeight);

			if(forceRGBChannels) 
			{
				for (var index = 0; index < pixels.Length; ++index)
                {   
                    var px = pixels[index];
                    // Maps alpha from the range 0..1 to 0.5..1, so fully transparent pixels become
                    // half opaque.
                    pixels[index].a = (px.a + 1f) / 2;
                }
			}

	        target.SetPixels((int)(toX * target.width), (int)(toY * target.height), cropWidth, cropHeight, pixels);
	        target.Apply();
	    }
	}
}
