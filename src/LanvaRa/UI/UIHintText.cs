/*
 * Shows a localized hint line for a hint type by fading the text in, and fades it out for
 * HintType.Clear. One tweener field tracks the current fade so that a new fade can cancel it. A
 * fade-out that completes empties the text and hides its object.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using I2.Loc;

namespace LanvaRa.UI
{
	public class UIHintText : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI _hintText;

		private Tweener _fadeTweener;

		void Start()
		{
			// Starts fully transparent so the first FadeIn is seen as a fade.
			_hintText.color = new Color(_hintText.color.r, _hintText.color.g, _hintText.color.b, 0f);
		}

		public void ShowHintText(HintType hintType, int currMove, int movesCount)
		{
			FadeIn();
			switch (hintType)
			{
			case HintType.NoUsefulMoves:
				_hintText.text = ScriptLocalization.HINT_NO_MOVES_TEXT;
				break;
			case HintType.Move:
				// The move text is a format string that takes the current move number and the move
				// count as its two arguments.
				_hintText.text = string.Format(ScriptLocalization.HINT_MOVE_TEXT, currMove, movesCount);
				break;
			case HintType.MoveToEmpty:
				_hintText.text = ScriptLocalization.HINT_MOVE_TO_EMPTY_TEXT;
				break;
			case HintType.DealCard:
				_hintText.text = ScriptLocalization.HINT_DEAL_TEXT;
				break;
			case HintType.UnrestrictedDeal:
				_hintText.text = ScriptLocalization.HINT_UNREST_DEAL_TEXT;
				break;
			// FadeIn has already run above this switch, so Clear stops that fade before fading
			// out.
			case HintType.Clear:
				Clear();
				break;
			}
		}

		private void Clear()
		{
			FadeOut();
		}

		private void FadeIn()
		{
			StopFade();
			_hintText.gameObject.SetActive(true);
			_fadeTweener = _hintText.DOFade(1f, Constants.Animations.HintFadeTime);
		}

		private void FadeOut()
		{
			StopFade();
			_fadeTweener = _hintText.DOFade(0f, Constants.Animations.HintFadeTime).OnComplete(FadeComplete);
		}

		private void StopFade()
		{
			if (_fadeTweener != null && _fadeTweener.IsPlaying())
			{
				// Kill(false) skips the completion callback, so a fade-out interrupted by a new
				// hint does not later clear and hide it.
				_fadeTweener.Kill(false);
			}
		}

		private void FadeComplete()
		{
			_hintText.text = string.Empty;
			_hintText.gameObject.SetActive(false);
		}
	}
}
