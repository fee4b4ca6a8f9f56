/*
 * Keeps a fixed world width visible by deriving the orthographic half-height from the aspect
 * ratio; e.g. width 10.8 on 1080×1920 gives 0.5 × 10.8 × 1920 / 1080 = 9.6.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/CameraAdaptSizeToKeepSameWidth")]
	[ExecuteInEditMode]
	public class CameraAdaptSizeToKeepSameWidth : MonoBehaviour
	{
		public Camera cameraComponent;
		public float width = 10.8f;

		void LateUpdate()
		{
			int screenWidth = Screen.width;
			int screenHeight = Screen.height;
			if(screenWidth != 0) 
			{
				cameraComponent.orthographicSize = 0.5f * width * screenHeight / screenWidth;
			}
		}
	}
}
