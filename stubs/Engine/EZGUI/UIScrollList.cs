// Stand-in for EZ GUI's UIScrollList: keeps its items (parented under the list), the item scrolled to and the selected item.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
    class ListItem : IUIListObject
    {
        public GameObject gameObject { get; set; }
    }

    protected List<IUIListObject> items = new List<IUIListObject>();

    public int ScrolledToIndex { get; protected set; }
    public IUIListObject SelectedItem { get; protected set; }

    public int Count
    {
        get { return items.Count; }
    }

    public IUIListObject AddItem(GameObject itemGO)
    {
        itemGO.transform.parent = transform;
        IUIListObject item = new ListItem { gameObject = itemGO };
        items.Add(item);
        return item;
    }

    public IUIListObject GetItem(int index)
    {
        return items[index];
    }

    public void ScrollToItem(int index, float scrollTime)
    {
        ScrolledToIndex = index;
    }

    public void SetSelectedItem(int index)
    {
        SelectedItem = items[index];
    }
}
