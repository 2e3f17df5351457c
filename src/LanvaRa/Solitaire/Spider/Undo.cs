using System.Collections.Generic;

namespace LanvaRa.Solitaire.Spider
{
    /// <summary>
    /// History of board snapshots, one CardMemorizer per pile, in the order of the controllers.
    /// </summary>
    public class Undo
    {
        private Stack<CardMemorizer[]> _states = new Stack<CardMemorizer[]>();
        private bool _isUnrestrictedUndo = true;

        public void SaveState(DeckPlaceController[] controllers)
        {
            var state = new CardMemorizer[controllers.Length];
            for (int i = 0; i < controllers.Length; i++)
            {
                state[i] = new CardMemorizer(controllers[i].GetCards());
            }

            _states.Push(state);
        }

        public bool OnUndo(DeckPlaceController[] controllers)
        {
            if (_states.Count == 0)
            {
                return false;
            }

            CardMemorizer[] state = _states.Pop();

            // A pile lets go of its cards only when it is restored, so the piles that give cards back
            // go first: no card is then taken in by one pile while another still holds it.
            var gives = new bool[controllers.Length];
            for (int i = 0; i < controllers.Length; i++)
            {
                gives[i] = controllers[i].GetCards().Count > state[i].CardParams.Count;
            }

            for (int i = 0; i < controllers.Length; i++)
            {
                if (gives[i])
                {
                    controllers[i].RestoreState(state[i]);
                }
            }

            for (int i = 0; i < controllers.Length; i++)
            {
                if (!gives[i])
                {
                    controllers[i].RestoreState(state[i]);
                }
            }

            return true;
        }

        /// <summary>
        /// A deal or a finished run: with restricted undo nothing before it can be undone.
        /// </summary>
        public void UnrestrictedEvent()
        {
            if (!_isUnrestrictedUndo)
            {
                Clear();
            }
        }

        public void SetUnrestrictedUndo(bool isOn)
        {
            _isUnrestrictedUndo = isOn;
        }

        public void Clear()
        {
            _states.Clear();
        }
    }
}
