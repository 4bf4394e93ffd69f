using UnityEngine;

namespace Prisaro.Helper.Rendering
{
	public static class DX2OGL
	{
		public static Matrix4x4 DX2OGLModelView(Matrix4x4 modelView)
		{
			Matrix4x4 flipZ = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f, 1f, -1f));
			return flipZ * modelView;
		}
	}
}
