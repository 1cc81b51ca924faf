/*
 * Declares a filter over tag type keys, a four-member step enum counting from zero, and a callback
 * taking an item with its step.
 */
using System.Collections.Generic;
using Pellaren.EEW;

namespace Pellaren.EEW.Support;

#region Utilities

#region Interfaces
public interface ITagTypeFilter {
	IEnumerable<TagTypeKey> FilterTagTypes(IEnumerable<TagTypeKey> keys);
}
#endregion Interfaces

public enum Step {
	First = 0,
	Second = 1,
	Third = 2,
	Fourth = 3,
}

public delegate void ItemCallback<T>(T item, Step step);
#endregion Utilities
