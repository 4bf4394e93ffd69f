using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type.Enum;
using Signal;
using UnityEngine;

namespace Prisaro.Model
{
	public class CameraModel : IModel
	{
		private Dictionary<UniqueCameraId, Camera> _cameras = new Dictionary<UniqueCameraId, Camera>();
		private uint _activeCameraId = (uint)UniqueCameraId.MAIN;
		private Signal<bool> _uiHiddenForPicture = new Signal<bool>();
		private Signal<bool> _reset = new Signal<bool>();

		public uint activeCameraId
		{
			get { return _activeCameraId; }
			set { _activeCameraId = value; }
		}

		public Signal<bool> uiHiddenForPicture
		{
			get { return _uiHiddenForPicture; }
		}

		public Signal<bool> reset
		{
			get { return _reset; }
		}

		public void RegisterCamera(UniqueCameraId cameraId, Camera camera)
		{
			_cameras[cameraId] = camera;
			if (camera != null)
			{
				camera.enabled = (uint)cameraId == _activeCameraId;
			}
		}

		public Camera GetCamera(UniqueCameraId cameraId)
		{
			Camera camera;
			return _cameras.TryGetValue(cameraId, out camera) ? camera : null;
		}

		public void ActivateCamera(UniqueCameraId cameraId)
		{
			_activeCameraId = (uint)cameraId;
			foreach (KeyValuePair<UniqueCameraId, Camera> entry in _cameras)
			{
				if (entry.Value != null)
				{
					entry.Value.enabled = entry.Key == cameraId;
				}
			}
		}

		public void Reset()
		{
			_cameras.Clear();
			_activeCameraId = (uint)UniqueCameraId.MAIN;
		}

		public void Destroy()
		{
			_cameras.Clear();
			_uiHiddenForPicture.Dispose();
			_reset.Dispose();
		}
	}
}
