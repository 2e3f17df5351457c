/*
 * Holds an integer Min and Max, both set in the constructor without checking their order, plus a
 * readable ToString.
 */
namespace LanvaRa.Solitaire
{



	public class Range
	{	
		public Range (int min, int max)	
		{
			Min = min;
			Max = max;
		}


		public int Min
		{
			get;
			private set;
		}


		public int Max
		{
			get;
			private set;
		}


		public override string ToString ()
		{
			return string.Format ("[Range: Min={0}, Max={1}]", Min, Max);
		}
	}
}
