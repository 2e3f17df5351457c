/*
 * A ScriptableObject that pairs a list of card front prefabs with one CardSprites set, so each
 * visual style is a single asset. CardSprites finds each sprite or color by casting an enum value
 * to int and using that as a list index. The order of each list must therefore follow the declared
 * order of its enum, and faces add a second level, indexed by suit and then by rank.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    [CreateAssetMenu(menuName = "Card Deck/New")]
    public class CardDeck : ScriptableObject
    {
        public List<FrontView> Prefabs
        {
            get { return _prefabs; }
        }

        public CardSprites Sprites
        {
            get { return _sprites; }
        }


        [SerializeField] private List<FrontView> _prefabs;
        [SerializeField] private CardSprites _sprites;
    }

    [System.Serializable]
    public class CardSprites
    {
        [SerializeField] private List<Sprite> _ranksSprites;
        /// <summary>
        /// The header's tip gives the order in which the suit sprites are meant to be listed,
        /// because GetSprite(CardSuit) takes its index straight from the enum value.
        /// </summary>
        [Header("Tip: Hearts->Diamonds->Clubs->Spades")]
        [SerializeField] private List<Sprite> _suitsSprites;
        [SerializeField] private List<FacesList> _facesSprites;
        [SerializeField] private List<Color> _ranksColors;

        // Back
        [SerializeField] private List<Sprite> _backsSprites;

        public Sprite GetSprite(CardRank rank)
        {
            // The enum's integer value is used as the 0-based index, so a rank whose value is N
            // reads the Nth sprite. A value beyond the list's end throws
            // ArgumentOutOfRangeException.
            return _ranksSprites[(int)rank];
        }

        public Sprite GetSprite(CardSuit suit)
        {
            return _suitsSprites[(int)suit];
        }

        public Sprite GetFaceSprite(CardSuit suit, CardRank rank)
        {
            // The outer list is indexed by suit and the inner list by rank. Every suit's FacesList
            // must therefore hold a sprite for each rank value used.
            return _facesSprites[(int)suit].Ranks[(int)rank];
        }

        public Sprite GetSprite(CardBack back)
        {
            return _backsSprites[(int)back];
        }

        /// <summary>
        /// Rank text colors are looked up by CardColor in the same cast-to-index way.
        /// </summary>
        public Color GetRankColor(CardColor color)
        {
            return _ranksColors[(int)color];
        }

        [System.Serializable]
        public class FacesList
        {
            public List<Sprite> Ranks
            {
                get { return _ranks; }
            }

            [SerializeField] private List<Sprite> _ranks;
        }
    }
}
