/*
 * Base UI piece that fades through its CanvasGroup and slides its anchored x position. Each fade
 * or move runs as a DOTween sequence using the same duration. Awake caches both components, so a
 * subclass overriding it must call base.Awake before any fade, move or position read.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace LanvaRa.UI
{
	[RequireComponent(typeof(CanvasGroup))]
	public class UIElement : MonoBehaviour
	{
		#region Fields
		[SerializeField]
		private float _fadeTime = Constants.UI.FadeTime;
		protected RectTransform _rectTransform;
		protected CanvasGroup _group;
		#endregion

		#region Accessors
		public float XPosition
		{
			get { return _rectTransform.anchoredPosition.x; }
		}
		#endregion

		protected virtual void Awake()
		{
			_rectTransform = GetComponent<RectTransform>();
			_group = GetComponent<CanvasGroup>();
		}

		/// <summary>
		/// Input is turned off only after the fade ends, so the element stays clickable while it
		/// fades out.
		/// </summary>
		public void FadeOut(float delay = 0)
		{
			Sequence seq = DOTween.Sequence();
			seq.PrependInterval(delay);
			seq.Append(_group.DOFade(0f, _fadeTime));
			seq.AppendCallback(delegate
				{
					_group.interactable = false;
					_group.blocksRaycasts = false;
				});
		}

		public void FadeIn(float delay = 0)
		{
			Sequence seq = DOTween.Sequence();
			seq.PrependInterval(delay);
			// Interactable is set only once full alpha is reached; until then the group keeps
			// whatever input state it had.
			seq.Append(_group.DOFade(1, _fadeTime));
			seq.AppendCallback(delegate
				{
					_group.interactable = true;
					_group.blocksRaycasts = true;
				});
		}

		public void MoveToX(float x, float delay = 0)
		{
			Sequence seq = DOTween.Sequence();
			seq.PrependInterval(delay);
			// Reuses the fade duration, so a slide and a fade started with the same delay finish
			// together.
			seq.Append(_rectTransform.DOAnchorPosX(x, _fadeTime));
		}

		#region Accessors
		public bool Interactable
		{
			get { return _group.interactable; }
			set { _group.interactable = value; }
		}	

		public bool Active
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}	
		#endregion
	}
}
