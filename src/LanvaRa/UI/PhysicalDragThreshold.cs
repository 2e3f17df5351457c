/*
 * At Start, sets the EventSystem's drag threshold from a physical distance, so a drag begins after
 * the same number of centimetres at any screen density.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanvaRa.UI
{
	public class PhysicalDragThreshold : MonoBehaviour
	{
		private const float _inchToCm = 2.54f;
		[SerializeField]
		private EventSystem _eventSystem;
		[SerializeField]
		private float _dragThresholdCM = 0.5f;

		private void Start()
		{
			if (_eventSystem == null)
			{
				_eventSystem = GetComponent<EventSystem>();
			}
			SetDragThreshold();
		}

		private void SetDragThreshold()
		{
			if (_eventSystem != null)
			{
				// Centimetres times dots per inch divided by 2.54, truncated: 0.5 cm at 326 dpi
				// gives 64.17, so 64 pixels. If Screen.dpi reports 0, the threshold becomes 0.
				_eventSystem.pixelDragThreshold = (int)(_dragThresholdCM * Screen.dpi / _inchToCm);
			}
		}
	}
}
