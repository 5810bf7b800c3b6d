// Stand-in for the EZ GUI plugin: text labels, buttons with a kept state and a tap target, and the scroll list.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string Text = "";
}

public class AutoSpriteControlBase : MonoBehaviour
{
    public int state;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke;

    public void SetState(int s) { state = s; }

    // A tap calls the target method by name; a disabled collider takes no taps.
    public void Tap()
    {
        if (collider != null && !collider.enabled) return;
        Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
    }
}

public class UIButton : AutoSpriteControlBase { }

public class UIStateToggleBtn : AutoSpriteControlBase { }

public class UIScrollList : MonoBehaviour
{
    public GameObject[] sceneItems;
    public int scrolledTo = -1;

    public void ScrollToItem(int index, float scrollTime) { scrolledTo = index; }
}
