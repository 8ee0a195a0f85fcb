namespace HydroMeshSetup;

using System.Collections;

/// <summary>
/// The editor's selection: the item added last is active; removing it makes the last remaining
/// one active.
/// </summary>
public class Selection : ISelection
{
    private readonly ArrayList items = new ArrayList();

    public IList Items => items;

    public object ActiveItem { get; private set; }

    public bool IsMultiSelection => items.Count > 1;

    public bool HasSelection => items.Count > 0;

    public void AddSelection(object item)
    {
        if (!items.Contains(item))
            items.Add(item);
        ActiveItem = item;
    }

    public void RemoveSelection(object item)
    {
        items.Remove(item);
        if (ActiveItem == item)
            ActiveItem = items.Count > 0 ? items[items.Count - 1] : null;
    }

    public void ClearSelection()
    {
        items.Clear();
        ActiveItem = null;
    }

    public IEnumerator GetEnumerator() => items.GetEnumerator();
}
