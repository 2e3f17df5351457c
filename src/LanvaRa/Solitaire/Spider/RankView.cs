/*
 * Shows a card's rank sprite, tinted with the colour CardSprites gives for the card's red or black
 * colour.
 */
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public class RankView : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer _rank;

        public void SetUp(CardRank rank, CardColor color, CardSprites sprites)
        {
            _rank.sprite = sprites.GetSprite(rank);
            _rank.color  = sprites.GetRankColor(color);
        }
    }
}
