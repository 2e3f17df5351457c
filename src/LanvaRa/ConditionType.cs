/*
 * Comparison kinds: equal, greater, less, and both inclusive forms.
 */
namespace LanvaRa
{
    public enum ConditionType
    {
        Equal,
        Greater,
        Less,
        GreaterOrEqual,
        LessOrEqual
    }
}
