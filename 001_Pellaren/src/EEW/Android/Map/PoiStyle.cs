/*
 * Combinable flags for drawing a map point, for example Icon | Polygon gives 5.
 */
using System;

namespace Pellaren.EEW.Android.Map
{
	[Flags]
	public enum PoiStyle
	{
		None = 0,
		Icon = 1,
		Square = 2,
		Polygon = 4
	}
}
