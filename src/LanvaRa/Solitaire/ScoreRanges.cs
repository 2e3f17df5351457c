/*
 * Maps an integer linearly from an input range onto an output range, clamping first.
 */
namespace LanvaRa.Solitaire
{
	public class ScoreRanges
	{
		public ScoreRanges(Range input, Range output)
		{
			Input = input;
			Output = output;
		}

		public Range Input { get; private set; }

		public Range Output { get; private set; }

		public int CalculateRelation(int value)
		{
			if (value > Input.Max) {
				value = Input.Max;
			}

			if (value < Input.Min) {
				value = Input.Min;
			}

			// For example, with Input 51..150 and Output 0..10000, value 100 gives 49/99 ≈ 0.4949,
			// then 4949 after truncation.
			double normalized = (double)(value - Input.Min) / (Input.Max - Input.Min); 
			int result = (int)(normalized * (Output.Max - Output.Min) + Output.Min);
			return result;
		}

		public override string ToString ()
		{
			return string.Format ("[ScoreRanges: Input={0}, Output={1}]", Input, Output);
		}
	}
}
