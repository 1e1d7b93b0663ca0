// Stand-in for eeGames Widget: a UI panel that the WidgetManager shows and stacks.
using UnityEngine;

namespace eeGames.Widget
{
    public class Widget : MonoBehaviour
    {
        public WidgetName Id;

        protected virtual void Awake() { }

        public void DestroyWidget()
        {
            WidgetManager.Instance.Forget(this);
            Destroy(gameObject);
        }
    }
}
