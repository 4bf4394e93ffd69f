using System.Collections.Generic;
using Ownion.Model;
using UnityEngine;

namespace Prisaro.Model
{
	public class CompositingModel : IModel
	{
		public static readonly int COMPOSITED_RIDER_TEXTURE_RESOLUTION = 1024;

		private Dictionary<string, List<Texture2D>> _compositedTextures = new Dictionary<string, List<Texture2D>>();
		private Camera _compositingCamera;
		private Renderer _compositingQuadRenderer;

		public Camera compositingCamera
		{
			get
			{
				if (_compositingCamera == null)
				{
					_compositingCamera = new GameObject("CompositingCamera").AddComponent<Camera>();
				}
				return _compositingCamera;
			}
		}

		public Renderer compositingQuadRenderer
		{
			get
			{
				if (_compositingQuadRenderer == null)
				{
					_compositingQuadRenderer = new GameObject("CompositingQuad").AddComponent<MeshRenderer>();
					_compositingQuadRenderer.transform.parent = compositingCamera.transform;
				}
				return _compositingQuadRenderer;
			}
		}

		public List<Texture2D> GetCompositedTextures(int playerId, uint ownerId)
		{
			List<Texture2D> textures;
			_compositedTextures.TryGetValue(playerId + "_" + ownerId, out textures);
			return textures;
		}

		public void SetCompositedTextures(int playerId, uint ownerId, List<Texture2D> textures)
		{
			_compositedTextures[playerId + "_" + ownerId] = textures;
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_compositedTextures.Clear();
		}
	}
}
