/*
 * Shuffles a list in place, swapping elements with one static random generator shared by all
 * calls.
 */
using System;

using System.Collections.Generic;

namespace LanvaRa.Solitaire
{
	public class Shuffler
	{
		private static System.Random random = new System.Random ();

		public Shuffler ()
		{

		}

		public static void Shuffle <T> (ref List<T> array)
		{
			int n = array.Count;
			for (int i = 0; i < n; i++) {
				// NextDouble returns a random number between 0 and 1.
				int r = i + (int)(random.NextDouble () * (n - i));
				T t = array [r];
				array [r] = array [i];
				array [i] = t;
			}
		}
	}
}
