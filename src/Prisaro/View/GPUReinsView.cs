using System.Collections.Generic;
using UnityEngine;

namespace Prisaro.View
{
	public class GPUReinsView : MonoBehaviour
	{
		public Material reinsMaterial = new Material();

		private List<Material> _reinsMaterials = new List<Material>();
		private float _width;

		public void UpdateReinsMaterials(List<Material> reinsMaterials, float width)
		{
			_reinsMaterials = reinsMaterials;
			_width = width;
		}
	}
}
