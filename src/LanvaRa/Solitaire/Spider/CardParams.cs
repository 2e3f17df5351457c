namespace LanvaRa.Solitaire.Spider
{
    /// <summary>
    /// A card with the side and dimming it had when the snapshot was taken.
    /// </summary>
    public class CardParams
    {
        public CardParams(IDeckCardModel cardModel)
        {
            CardModel = cardModel;
            IsFaceDown = cardModel.IsFaceDown;
            IsDimming = cardModel.IsDimming;
        }

        public IDeckCardModel CardModel { get; private set; }

        public bool IsFaceDown { get; private set; }

        public bool IsDimming { get; private set; }
    }
}
