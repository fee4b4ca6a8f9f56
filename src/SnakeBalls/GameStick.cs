/*
 * Singleton that turns a touch drag into a horizontal distance in centimetres. It also
 * rebroadcasts the button's press as the static onDown event, which ball movement controllers use
 * to reset their drag anchor.
 */
using System;
using UnityEngine;
using UniButton;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/GameStick")]
	public class GameStick : MonoBehaviour
	{
		public static Action onDown;

        public TouchButtonController touchButtonController;
		public float defaultDPI = 326.0f;
		public float inchToCentimeters = 2.54f;

		public float debug_dpi;
		public float debug_distanceInCentimeters;
		public float debug_horizontal;

		private static GameStick instance;
		public static GameStick Instance { get { return instance; } }

		public float Horizontal
		{
			get
			{
				var distanceInPixels = touchButtonController.CurrentTouchPosition.x - touchButtonController.StartTouchPosition.x;
				
				var currentDPI = Screen.dpi;
				// Screen.dpi reports zero when it is unknown, so defaultDPI is used instead.
				if(currentDPI <= 0.0f)
				{
					currentDPI = defaultDPI;
				}
				// The debug fields only record the latest values for inspection.
				debug_dpi = currentDPI;

				// e.g. 326 px at 326 dpi is 2.54 × 1 = 2.54 cm.
				var distanceInCentimeters = inchToCentimeters * (distanceInPixels / currentDPI);
				debug_distanceInCentimeters = distanceInCentimeters;

				var value = distanceInCentimeters;
				debug_horizontal = value;
				return value;
			}
		}

		void Awake()
		{
			if(instance == null)
			{
				instance = this;
				touchButtonController.controlledButton.onDown += OnDown;
			}
			else
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}

		void OnDestroy()
		{
			if(instance == this)
			{
				instance = null;
			}

			// Guards against the controller or its button already being gone.
			if(touchButtonController != null && touchButtonController.controlledButton != null)
			{
                touchButtonController.controlledButton.onDown -= OnDown;
            }
		}

		void OnDown()
		{
			if(onDown != null)
			{
				onDown();
			}
		}
    }
}
