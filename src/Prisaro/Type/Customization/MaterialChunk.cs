using UnityEngine;

namespace Prisaro.Type.Customization
{
	public class MaterialChunk
	{
		private Vector2 _tiling;
		private Vector2 _offset;
		private float _width;

		public MaterialChunk(Vector2 tiling, Vector2 offset, float width)
		{
			_tiling = tiling;
			_offset = offset;
			_width = width;
		}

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
