/*
 * Dimming overlay: Activate fades its image to a given alpha and makes it catch clicks, and the
 * button's click handler forwards them to OnClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace LanvaRa.UI
{
	[RequireComponent(typeof(Image), typeof(Button))]
	public class UIFade : MonoBehaviour
	{
		[SerializeField]
		private Image _image;
		public event Action OnClick;

		public void Activate(bool value, float fadeTo = Constants.UI.WindowFade)
		{
			_image.raycastTarget = value;
			// SetUpdate(true) runs the tween on unscaled time, so it still plays while
			// Time.timeScale is 0. raycastTarget changes at once, before the fade.
			_image.DOFade(value ? fadeTo : 0f, Constants.UI.WindowTime)
				.SetEase(Ease.Linear)
				.SetUpdate(true);
		}

		public void HandleButtonClicked()
		{
			if (OnClick != null)
			{
				OnClick();
			}
		}
	}
}
