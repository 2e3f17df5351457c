/*
 * Score event kinds; explicit values fix each number regardless of order.
 */
namespace LanvaRa
{
    public enum ScoreType
    {
        CardReveal = 0,
        FoundationCompleted = 1,
        Undo = 2,
        UndoFromStock = 3
    }
}
