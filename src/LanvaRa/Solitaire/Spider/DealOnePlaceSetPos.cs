/*
 * Lays out the child DealOneDeckPlaceController objects in a row centred on this object:
 * horizontally in portrait, vertically in landscape. It also sizes each child's BoxCollider2D for
 * that orientation. SetScreenMode records the orientation and reapplies the layout, which can also
 * be run from the component's editor context menu. ColliderSize reports the collider size for the
 * current mode.
 */
using LanvaRa;

using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public class DealOnePlaceSetPos : MonoBehaviour
    {
        [SerializeField]
        private float _landscapeDistance;
        [SerializeField]
        private float _portraitDistance;
        [SerializeField]
        private Orientation _screenMode;
        [SerializeField]
        private Vector2 _portraitColliderSize;
        [SerializeField]
        private Vector2 _landscapeColliderSize;

        public Vector2 ColliderSize
        {
            get
            {
                return _screenMode == Orientation.Portrait ? _portraitColliderSize : _landscapeColliderSize;
            }
        }

        public void SetScreenMode(Orientation screenMode)
        {
            _screenMode = screenMode;
            UpdatePos();
        }

        [ContextMenu("Set pos")]
        private void UpdatePos()
        {
            // Includes inactive children. Each child must have a BoxCollider2D, because the result
            // of GetComponent is used without a null check.
            var dealOnePlace       = GetComponentsInChildren<DealOneDeckPlaceController>(true);
            // This is half the row's span, subtracted so that positions sit symmetrically around
            // zero. With 4 places and a distance of 2, the offset is 3 and the positions are -3,
            // -1, 1 and 3.
            var landscapeMidOffset = (dealOnePlace.Length - 1) * _landscapeDistance / 2f;
            var portraitMidOffset  = (dealOnePlace.Length - 1) * _portraitDistance  / 2f;
            for (int i = 0; i < dealOnePlace.Length; i++)
            {
                var boxCollider = dealOnePlace[i].GetComponent<BoxCollider2D>();
                if (_screenMode == Orientation.Portrait)
                {
                    dealOnePlace[i].transform.localPosition = new Vector3(_portraitDistance * i - portraitMidOffset, 0f, dealOnePlace[i].transform.localPosition.z);
                    // The collider offset cancels the child's own i*distance shift. With unit
                    // child scale, every collider lands at x = -1 - midOffset in parent space; for
                    // 4 places at distance 2 that is -4.
                    boxCollider.offset = new Vector2(-1f - i * _portraitDistance, 0f);
                    boxCollider.size = _portraitColliderSize;
                }
                else
                {
                    dealOnePlace[i].transform.localPosition = new Vector3(0f, _landscapeDistance * i - landscapeMidOffset, dealOnePlace[i].transform.localPosition.z);
                    // Same cancellation on the y axis: every collider centre lands at y = 1 -
                    // midOffset, for example -2 for 4 places at distance 2.
                    boxCollider.offset = new Vector2(0f, 1f - i * _landscapeDistance);
                    boxCollider.size = _landscapeColliderSize;
                }
            }
        }
    }
}
