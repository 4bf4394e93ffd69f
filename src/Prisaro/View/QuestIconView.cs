/*
 * Spins the object every frame about _direction, scaled by _speed and frame time; with the default
 * zero direction it stays still.
 */
using UnityEngine;

namespace Prisaro.View
{

	/**
 	 * @description : Rotates a quest icon indefinitely
     **/
	[AddComponentMenu("Scripts/Prisaro/View/World/Quest Icon")]
	internal class QuestIconView : MonoBehaviour
	{
		[SerializeField]
		private float _speed = 50.0f;

		[SerializeField]
		private Vector3 _direction = Vector3.zero;

		public void Update()
		{
			transform.Rotate(_direction * Time.deltaTime * _speed);
		}	
	}
}
