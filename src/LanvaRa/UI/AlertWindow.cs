/*
 * A modal message window that freezes the card deck while it is shown. Open and Close pause and
 * resume the DeckPlaceManager before running the base slide animation. Prepare must be called
 * before opening to fill the labels and decide whether the cancel button appears. Each button
 * handler raises its event and then asks UIManager to close the active window.
 */
namespace LanvaRa.UI
{
    using System;
    using TMPro;
    using UnityEngine;
    using LanvaRa.Solitaire.Spider;

    public class AlertWindow : UIWindow
    {
        [SerializeField] private TextMeshProUGUI _titleLabel;
        [SerializeField] private TextMeshProUGUI _bodyLabel;
        [SerializeField] private UIButton _okButton;
        [SerializeField] private UIButton _cancelButton;
        [SerializeField] private DeckPlaceManager _deckManager;

        // Events
        public event Action OnOkButtonClicked;
        public event Action OnCancelButtonClicked;

        // Methods
        public override void Open(Action done)
        {
            // Pausing here, before the base slide starts, stops the deck immediately instead of
            // after the animation.
            _deckManager.Pause(true);

            base.Open(done);
        }

        public override void Close(Action done)
        {
            // The deck resumes at the start of the slide-out, not when it finishes.
            _deckManager.Pause(false);

            base.Close(done);
        }

        public void Prepare(string title, string body, string okTitle, string cancelTitle = null)
        {
            _titleLabel.text = title;
            _bodyLabel.text = body;

            _okButton.Text = okTitle;

            // Only null hides the cancel button; an empty string still shows it with blank text.
            if (cancelTitle != null)
            {
                _cancelButton.Active = true;
                _cancelButton.Text = cancelTitle;
            }
            else
            {
                _cancelButton.Active = false;
            }
        }

        public void HandleOkButtonClicked()
        {
            // Subscribers run before the close animation starts, so they still see this window as
            // the active one.
            if (OnOkButtonClicked != null) OnOkButtonClicked();

            UIManager.Instance.CloseActiveWindow();
        }

        public void HandleCancelButtonClicked()
        {
            if (OnCancelButtonClicked != null) OnCancelButtonClicked();
            UIManager.Instance.CloseActiveWindow();
        }
    }
}
