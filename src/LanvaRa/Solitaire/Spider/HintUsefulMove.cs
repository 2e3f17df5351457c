using System.Collections.ObjectModel;

namespace LanvaRa.Solitaire.Spider
{
    /// <summary>
    /// One move a hint can show: the movable cards, base first, and the pile they can go to.
    /// </summary>
    public class HintUsefulMove
    {
        public HintUsefulMove(ReadOnlyCollection<IDeckCardModel> cards, DeckPlaceModel target, float hintCardOffset)
        {
            Cards = cards;
            Target = target;
            HintCardOffset = hintCardOffset;
        }

        public ReadOnlyCollection<IDeckCardModel> Cards { get; private set; }

        public DeckPlaceModel Target { get; private set; }

        /// <summary>
        /// Spacing of the cards in the source pile, used for the moving copy.
        /// </summary>
        public float HintCardOffset { get; private set; }
    }
}
