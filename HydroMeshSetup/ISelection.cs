/*
 * Selection contract: an enumerable item list with an active item and add, remove and clear
 * operations.
 */
namespace HydroMeshSetup;

using System.Collections;

public interface ISelection : IEnumerable
{
    #region Abstract Members

    IList Items { get; }

    object ActiveItem { get; }

    bool IsMultiSelection { get; }

    bool HasSelection { get; }

    void AddSelection(object item);

    void RemoveSelection(object item);

    void ClearSelection();
    #endregion
}
