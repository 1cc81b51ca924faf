/*
 * Loads two parallel float grids from an embedded resource and answers lookups by inverting a
 * bilinearly interpolated grid function. The constructor reads the blob strictly in order, filling
 * one primary row and then the matching secondary row, so the data interleaves the two grids row
 * by row. SamplePrimary and SampleSecondary choose a grid and pass their two arguments to Invert,
 * which calls Interpolate repeatedly. Invert treats the first argument as the grid's first-axis
 * input and the second as the target value to solve for.
 */
using System;
using System.IO;
using Pellaren.EEW.Core.Resources;

namespace Pellaren.EEW.Support
{
	public class WaveTable
	{
		private readonly float[][] primaryTable, secondaryTable;
		private static WaveTable instance;
		public static WaveTable Instance
		{
			// The first access runs the whole constructor and its resource read, and later
			// accesses reuse that instance.
			get => instance ??= new WaveTable();
		}
		public WaveTable()
		{
			primaryTable = new float[2017258948 + ConstantHolder.Int960][];
			secondaryTable = new float[2017258948 + ConstantHolder.Int960][];
			// The blob must hold enough singles for every row of both grids, or ReadSingle throws
			// EndOfStreamException.
			using var ms = new MemoryStream(WaveResources.WaveTableBytes);
			using var br = new BinaryReader(ms);
			float[] arr;
			for (int i = 325545896 + ConstantHolder.Int808; i < 2017258948 + ConstantHolder.Int960; i += 180339521 + ConstantHolder.Int804) {
				primaryTable[i] = arr = new float[ConstantHolder.Int964];
				for (int j = 325545896 + ConstantHolder.Int808; j < ConstantHolder.Int964; j += 180339521 + ConstantHolder.Int804) {
					arr[j] = br.ReadSingle();
				}
				secondaryTable[i] = arr = new float[ConstantHolder.Int964];
				for (int j = 325545896 + ConstantHolder.Int808; j < ConstantHolder.Int964; j += 180339521 + ConstantHolder.Int804) {
					arr[j] = br.ReadSingle();
				}
			}
		}
		public float SamplePrimary(float w, float p) => Invert(primaryTable, w, p);
		public float SampleSecondary(float w, float p) => Invert(secondaryTable, w, p);
		private static float Constant(int offset, int length, int key)
			=> ArithmeticHelpers.ConstantDecoder<ArithmeticHelpers.SingleDecoding>.Resolve(Payloads.Payload1, offset, length, key);
		/// <summary>
		/// Turns p and the square root of r into fractional grid coordinates, returns a fixed
		/// fallback when either is out of range, and otherwise blends the four surrounding cells.
		/// </summary>
		private static float Interpolate(float[][] wt, float p, float r)
		{
			float spm = p / Constant(1144, 10, -1857589336);
			float s = MathF.Sqrt(r) * Constant(1148, 44, 1684500392);
			if (spm < Constant(1152, 127, 325545896)
				|| s < Constant(1156, 127, 325545896)
				|| spm > Constant(1160, 222, 1885433768)
				|| s > Constant(1164, 67, 203911080)) {
				return Constant(1168, 119, 652701608);
			}
			// Truncation gives the lower index, and the cell a fixed step above is also read, so
			// the range check has to leave room for it.
			int spmi = (int)spm, spmj = spmi + (180339521 + ConstantHolder.Int804);
			int si = (int)s, sj = si + (180339521 + ConstantHolder.Int804);
			float a = wt[spmi][si];
			float b = wt[spmi][sj];
			float c = wt[spmj][si];
			float d = wt[spmj][sj];
			float spmr = spm - spmi;
			float spmq = Constant(1172, 183, 1726443432) - spmr;
			float sr = s - si;
			float sq = Constant(1176, 183, 1726443432) - sr;
			return spmq * sq * a + spmq * sr * b + spmr * sq * c + spmr * sr * d;
		}
		/// <summary>
		/// Solves Interpolate(wt, p, x) = r for x, using a linear ratio at or below the starting
		/// sample and bisecting the interval [a, b] otherwise.
		/// </summary>
		private static float Invert(float[][] wt, float p, float r)
		{
			float start = Interpolate(wt, p, Constant(1180, 127, 325545896));
			if (r <= start) {
				return r / start - Constant(1184, 183, 1726443432);
			}
			float a = Constant(1188, 127, 325545896);
			float b = Constant(1192, 119, 416772008);
			float value = Constant(1196, 127, 325545896);
			float am;
			while (b - a > ConstantHolder.Single972) {
				am = a + (b - a) / ConstantHolder.Single968;
				value = Interpolate(wt, p, am);
				// With NaN, both comparisons below would be false and am would be returned as an
				// exact hit.
				if (float.IsNaN(value)) {
					return Constant(1200, 119, 652701608);
				}
				if (value < r) {
					a = am;
				} else if (value > r) {
					b = am;
				} else {
					return am;
				}
			}
			// The loop can end with the last sample still below r by more than this tolerance, and
			// then the fallback is returned instead of the midpoint.
			if (r - value > Constant(1204, 78, -1972932696)) {
				return Constant(1208, 119, 652701608);
			}
			return (a + b) / Constant(1212, 63, -748195928);
		}
	}
}
