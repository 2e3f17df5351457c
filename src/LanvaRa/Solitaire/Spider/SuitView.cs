/*
 * Sets its renderer to the suit sprite that CardSprites returns for a card's suit.
 */
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public class SuitView : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer _suit;

        public void SetUp(CardSuit suit, CardSprites sprites)
        {
            _suit.sprite = sprites.GetSprite(suit);
        }
    }
}
