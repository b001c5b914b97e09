using System;

namespace SelvaLix.Imaging
{
	/// <summary>
	/// Counts of the pixels of an image area by their value (V of HSV: the largest of R, G and B),
	/// and the statistics that ImagingFunctions.SumHistograms works out from them.
	/// </summary>
	public class RGBHistogram
	{
		public long[] V = new long[256];

		/// <summary>
		/// The standard deviation of the value; set when the statistics are finalised.
		/// </summary>
		public double StdDevV { get; set; }

		public void FinalizeStats()
		{
			double n = 0, sum = 0, sumSq = 0;
			for (int i = 0; i < V.Length; i++)
			{
				n += V[i];
				sum += (double)i * V[i];
				sumSq += (double)i * i * V[i];
			}
			StdDevV = n == 0 ? 0 : Math.Sqrt(Math.Max(0, sumSq / n - (sum / n) * (sum / n)));
		}
	}
}
