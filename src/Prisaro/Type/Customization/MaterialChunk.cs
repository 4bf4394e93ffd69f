using UnityEngine;

namespace Prisaro.Type.Customization
{
	public class MaterialChunk
	{
		private Vector2 _tiling = Vector2.one;
		private Vector2 _offset = Vector2.zero;
		private float _width;

		public Vector2 tiling
		{
			get { return _tiling; }
		}

		public Vector2 offset
		{
			get { return _offset; }
		}

		public float width
		{
			get { return _width; }
		}
	}
}
