/*
 * Creates every card for a two-deck Spider game once, when the component wakes, and keeps them in
 * one list that other code reads through a read-only view. The artwork comes from one of two
 * CardDeck assets, chosen by GameSettings.IsBigCardsOn. Because the component subscribes to the
 * static OnBigCardChanged event, it can re-skin every existing card in place when that setting
 * flips, and OnDestroy removes the subscription again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public class BoardManager : MonoBehaviour
    {
        [SerializeField] private CardView _cardPrefab;
        /// <summary>
        /// Entry 0 is used when big cards are on and entry 1 otherwise, so the array needs at least
        /// two entries or the lookups throw.
        /// </summary>
        [SerializeField] private CardDeck[] _cardDecks;
        [SerializeField] private Vector3 _cardsCreatePosition;

        private List<CardView> _allCards = new List<CardView>();

        /// <summary>
        /// AsReadOnly wraps the list without copying it, so callers see the current cards but
        /// cannot add or remove any.
        /// </summary>
        public ReadOnlyCollection<CardView> AllCards
        {
            get { return _allCards.AsReadOnly(); }
        }

        private void Awake()
        {
            // The event is static and keeps a reference to this handler, so the matching
            // unsubscribe in OnDestroy is needed. Without it, a destroyed manager would still
            // receive calls.
            GameSettings.OnBigCardChanged += HandleCardFaceStyleChanged;
            InstantiateCards();
        }

        private void OnDestroy()
        {
            GameSettings.OnBigCardChanged -= HandleCardFaceStyleChanged;
        }

        private void InstantiateCards()
        {
            CardDeck cardDeck;
            if (GameSettings.IsBigCardsOn)
            {
                cardDeck = _cardDecks[0];
            }
            else
            {
                cardDeck = _cardDecks[1];
            }

            var cardSprites = cardDeck.Sprites;

            // 104 is two 52-card decks. Every card starts at the same creation position, stacked
            // on top of the others.
            for (int i = 0; i < 104; i++)
            {
                // The prefab's root object must carry a CardView. Otherwise GetComponent returns
                // null and the next line throws.
                var card = Instantiate(_cardPrefab.gameObject).GetComponent<CardView>();
                card.transform.position = _cardsCreatePosition;
                // Both the sprite set and the front prefabs come from the same chosen deck, so
                // each card's look matches the current setting.
                card.SetCardSprites(cardSprites);
                card.SetCardFronts(cardDeck.Prefabs);
                _allCards.Add(card);
            }
        }

        private void HandleCardFaceStyleChanged()
        {
            CardDeck cardDeck;
            if (GameSettings.IsBigCardsOn)
            {
                cardDeck = _cardDecks[0];
            }
            else
            {
                cardDeck = _cardDecks[1];
            }

            var cardSprites = cardDeck.Sprites;
            var cardFronts = cardDeck.Prefabs;

            // Cards are re-skinned in place rather than recreated, so references that other code
            // holds from AllCards stay valid.
            for (int i = 0; i < _allCards.Count; i++)
            {
                ChangeCardFace(_allCards[i], cardSprites, cardFronts);
            }
        }

        private void ChangeCardFace(CardView card, CardSprites sprites, List<FrontView> fronts)
        {
            card.ChangeCardSprites(sprites, fronts);
        }

        private void HandleCardBackStyleChanged()
        {
            CardDeck cardDeck;
            if (GameSettings.IsBigCardsOn)
            {
                cardDeck = _cardDecks[0];
            }
            else
            {
                cardDeck = _cardDecks[1];
            }

            var cardSprites = cardDeck.Sprites;            

            for (int i = 0; i < _allCards.Count; i++)
            {
                ChangeCardBack(_allCards[i], cardSprites);
            }
        }

        private void ChangeCardBack(CardView card, CardSprites sprites)
        {
        }
    }
}
