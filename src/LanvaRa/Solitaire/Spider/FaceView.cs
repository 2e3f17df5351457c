/*
 * Sets its sprite renderer to the face sprite that CardSprites returns for a card's suit and rank.
 */
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public class FaceView : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer _face;

        public void SetUp(CardSuit suit, CardRank rank, CardSprites sprites)
        {
            _face.sprite  = sprites.GetFaceSprite(suit, rank);
        }
    }
}
