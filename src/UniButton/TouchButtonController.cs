/*
 * Turns mouse button 0 into a touch button. A press fires onDown; dragging beyond swipeDistance
 * from the press calls onSwipe(true) on each move; release calls onSwipe(false).
 */
using System;
using UnityEngine;

namespace UniButton
{
	public class TouchButton
	{
		public bool Pressed;
		public Action onDown;
	}

	public class TouchButtonController : MonoBehaviour
	{
		public TouchButton controlledButton = new TouchButton();
		public Action<bool> onSwipe;
		// Pixels the pointer must move from the press before it counts as a swipe.
		public float swipeDistance = 50.0f;

		public Vector3 StartTouchPosition { get; private set; }
		public Vector3 CurrentTouchPosition { get; private set; }

		void Update()
		{
			if(Input.GetMouseButtonDown(0))
			{
				StartTouchPosition = CurrentTouchPosition = Input.mousePosition;
				controlledButton.Pressed = true;
				if(controlledButton.onDown != null) controlledButton.onDown();
			}
			else if(controlledButton.Pressed && Input.GetMouseButton(0) && Input.mousePosition != CurrentTouchPosition)
			{
				CurrentTouchPosition = Input.mousePosition;
				// A move from (0,0) to (30,40) is exactly 50 pixels, not beyond 50, so it doesn't
				// count as a swipe.
				if(onSwipe != null && (CurrentTouchPosition - StartTouchPosition).magnitude > swipeDistance) onSwipe(true);
			}
			// This check stands apart from the press branch, so a press and release in one frame
			// still clear Pressed.
			if(Input.GetMouseButtonUp(0) && controlledButton.Pressed)
			{
				controlledButton.Pressed = false;
				if(onSwipe != null) onSwipe(false);
			}
		}
	}
}
