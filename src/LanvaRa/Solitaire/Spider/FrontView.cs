/*
 * Builds the face-up side of a card. SetUp fills the rank view, the suit view and every face
 * sub-view from a CardSprites set, passing the card colour only to the rank. The class also passes
 * through the GameObject's active state, parent, local position and local rotation, and it toggles
 * a separate overlay object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public class FrontView : MonoBehaviour
    {
        [SerializeField]
        private RankView         _rankView;
        [SerializeField]
        private SuitView         _suitView;
        [SerializeField]
        private List<FaceView>   _faceViews;
        [SerializeField]
        private GameObject       _overlay;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public Transform Parent
        {
            get
            {
                return transform.parent;
            }
            // Assigning transform.parent keeps the world position and recalculates the local
            // position and rotation.
            set
            {
                transform.parent = value;
            }
        }

        public Vector3 LocalPosition
        {
            get
            {
                return transform.localPosition;
            }
            set
            {
                transform.localPosition = value;
            }
        }

        public Quaternion LocalRotation
        {
            get
            {
                return transform.localRotation;
            }
            set
            {
                transform.localRotation = value;
            }
        }

        public void SetOverlayActive(bool value)
        {
            _overlay.SetActive(value);
        }

        private void Start()
        {
        }

        public void SetUp(CardSuit suit, CardColor color, CardRank rank, CardSprites sprites)
        {
            _rankView.SetUp(rank, color, sprites);
            _suitView.SetUp(suit, sprites);
            // Count is read once, and an empty list simply sets no face sprites.
            for (int i = 0, count = _faceViews.Count; i < count; i++)
            {
                var faceView = _faceViews[i];
                faceView.SetUp(suit, rank, sprites);
            }
        }
    }
}
