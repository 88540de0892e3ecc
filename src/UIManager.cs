using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One in each scene. Its panels are its children, named after their class, hidden in the scene
/// until first pushed; the top of the stack is the active one.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public CanvasGroup blackCanvas;

    Stack<UIBase> panelStack = new Stack<UIBase>();

    void Awake()
    {
        Instance = this;
    }

    public void PushUIPanel(string name)
    {
        if (panelStack.Count > 0)
        {
            panelStack.Peek().DoOnPausing();
        }
        UIBase panel = transform.Find(name).GetComponent<UIBase>();
        panel.gameObject.SetActive(true);
        panel.DoOnEntering();
        panelStack.Push(panel);
    }

    public void PopUIPanel()
    {
        if (panelStack.Count == 0)
        {
            return;
        }
        panelStack.Pop().DoOnExiting();
        if (panelStack.Count > 0)
        {
            panelStack.Peek().DoOnResuming();
        }
    }
}
