/*
 * Forces its ContentSizeFitter to recompute after the window opens by turning it off and back on
 * across two frame ends.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace LanvaRa.UI
{
    public class ScoringWindow : UIWindow
    {
        [SerializeField] private ContentSizeFitter _sizeFitter;

        public override void Open(Action done)
        {
            base.Open(done);

            StartCoroutine(UpdateSizeFitter());
        }

        private IEnumerator UpdateSizeFitter()
        {
            yield return new WaitForEndOfFrame();

            // Disabling and re-enabling the fitter on separate frames makes it rebuild the layout
            // with content sizes that are settled by then.
            _sizeFitter.enabled = false;

            yield return new WaitForEndOfFrame();

            _sizeFitter.enabled = true;
        }

        public void OnDoneButtonClicked()
        {
            UIManager.Instance.CloseActiveWindow();
        }
    }
}
