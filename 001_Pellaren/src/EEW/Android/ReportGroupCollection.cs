/*
 * A list of ReportGroup items with a dictionary from each item to its position, so Contains and
 * finding an item for Remove need no scan. Add, Clear, Contains, CopyTo and Remove lock `_list`.
 * Items must be unique, and each dictionary value must stay equal to the item's list index.
 */
using Pellaren.EEW.Core;

namespace Pellaren.EEW.Android;

internal sealed class ReportGroupCollection :
    ICollection<ReportGroup>,
    IReadOnlyList<ReportGroup>
{
    readonly List<ReportGroup> _list = [];
    readonly Dictionary<ReportGroup, int> _index = [];

    public ReportGroup this[int index] => _list[index];

    public int Count => _list.Count;

    public bool IsReadOnly => false;

    public void Add(ReportGroup item)
    {
        lock (_list)
        {
            // Count before adding is the new item's index; a duplicate makes the dictionary Add
            // throw before the list changes, so both stay in step.
            _index.Add(item, Count);
            _list.Add(item);
        }
    }

    public void Clear()
    {
        lock (_list)
        {
            _index.Clear();
            _list.Clear();
        }
    }

    public bool Contains(ReportGroup item)
    {
        lock (_list) return _index.ContainsKey(item);
    }

    public void CopyTo(ReportGroup[] array, int arrayIndex)
    {
        lock (_list) _list.CopyTo(array, arrayIndex);
    }

    public bool Remove(ReportGroup item)
    {
        lock (_list)
        {
            if (_index.TryGetValue(item, out int i))
            {
                _list.RemoveAt(i);
                _index.Remove(item);
                // Items after the removed one shift down by one; removing b from [a, b, c] moves
                // c's index from 2 to 1.
                for (int j = i; j < _list.Count; j++)
                    _index[_list[j]] = j;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the struct enumerator, so foreach over this type avoids boxing.
    /// </summary>
    public List<ReportGroup>.Enumerator GetEnumerator() => _list.GetEnumerator();
    IEnumerator<ReportGroup> IEnumerable<ReportGroup>.GetEnumerator() => GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}
