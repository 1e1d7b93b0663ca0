// Stand-in for eeGames WidgetManager: a stack of panels loaded from Resources "Widgets/<name>".
using System.Collections.Generic;
using UnityEngine;

namespace eeGames.Widget
{
    public enum WidgetName { ShopPanle, DailyPanel, SettingPanel, FirstPuechasePanel, FirstPuechaseTipPanel }

    public class WidgetManager
    {
        public static WidgetManager Instance { get; } = new WidgetManager();

        readonly Dictionary<WidgetName, Widget> widgets = new Dictionary<WidgetName, Widget>();
        readonly List<Widget> stack = new List<Widget>();

        public int nowStackSize { get { stack.RemoveAll(w => w == null); return stack.Count; } }

        // The live panel: the one made before, else a copy of its prefab, else one already in the scene.
        public Widget GetWidget(WidgetName id)
        {
            Widget w;
            if (widgets.TryGetValue(id, out w) && w != null) return w;
            Object prefab = Resources.Load("Widgets/" + id);
            if (prefab != null)
                w = ((GameObject)Object.Instantiate(prefab)).GetComponent<Widget>();
            else
                w = System.Array.Find(Object.FindObjectsOfType<Widget>(), x => x.Id == id);
            widgets[id] = w;
            return w;
        }

        public void Push(WidgetName id)
        {
            Widget w = GetWidget(id);
            w.gameObject.SetActive(true);
            stack.Remove(w);
            stack.Add(w);
        }

        public void Pop(bool animate)
        {
            Widget w = GetTopWidget();
            stack.Remove(w);
            w.gameObject.SetActive(false);
        }

        public Widget GetTopWidget() { return stack[nowStackSize - 1]; }

        public void SetPopOver(WidgetName id) { stack.RemoveAll(w => w.Id == id); }

        internal void Forget(Widget w)
        {
            stack.Remove(w);
            if (widgets.ContainsKey(w.Id) && widgets[w.Id] == w) widgets.Remove(w.Id);
        }
    }
}
