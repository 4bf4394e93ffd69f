using Avocadow.Type;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public class VisibilityModule : AbstractModule
	{
		private Contact _contact;

		public VisibilityModule(Contact contact)
		{
			_contact = contact;
		}

		public bool IsVisible(Camera camera)
		{
			if (camera == null || Owner == null)
			{
				return false;
			}
			Vector3 toAgent = Owner.position + _contact.offset - camera.transform.position;
			float distance = toAgent.magnitude;
			if (distance > camera.farClipPlane || distance < camera.nearClipPlane)
			{
				return false;
			}
			return Vector3.Angle(camera.transform.rotation * new Vector3(0f, 0f, 1f), toAgent) <= camera.fieldOfView * 0.5f;
		}
	}
}
