using System.Collections.Generic;

namespace LanvaRa.Solitaire.Spider
{
    /// <summary>
    /// Snapshot of one pile: its cards in order, bottom first, with their saved states.
    /// </summary>
    public class CardMemorizer
    {
        public CardMemorizer(IList<IDeckCardModel> cards)
        {
            CardParams = new List<CardParams>(cards.Count);
            for (int i = 0; i < cards.Count; i++)
            {
                CardParams.Add(new CardParams(cards[i]));
            }
        }

        public List<CardParams> CardParams { get; private set; }
    }
}
