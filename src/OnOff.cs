/*
 * Switch base class that drives door Animators through their "Open" bool. Writing State calls
 * OnStateChange only when the value differs: On runs OnAndOpen and Off runs OffAndClose, both of
 * which subclasses can override. Awake sets the state to Off before OnEnable applies initialState,
 * so an initial On opens the doors and an initial Off does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnOff : MonoBehaviour
{
    //当前状态
    protected Status state;
    //初始状态
    public Status initialState;

    //如果有其它按钮就放在这里，会一起触发（只用在PlayButton上）
    public List<OnOff> otherOnOff;

    //要控制的门
    public List<Animator> myControlDoor;

    public Status State
    {
        get => state;
        set
        {
            //状态与要设置的状态不同时切换状态
            if (state != value)
            {
                OnStateChange(value);
                state = value;
            }
        }
    }

    protected virtual void Awake()
    {
        state = Status.Off;
    }

    protected virtual void OnEnable()
    {
        //第一次运行将状态赋值为初始状态
       State = initialState;

    }

    protected void OnStateChange(Status changeState)
    {
        if(changeState==Status.On)
        {
            OnAndOpen();
        }
        else
        {
            OffAndClose();
        }
    }
    //不同按钮的准备函数，虚函数，在继承类里面分别实例化
    protected virtual void OnAndOpen()
    {
        OpenAllDoors();
    }

    protected virtual void OffAndClose()
    {
        CloseAllDoors();
    }
    /// <summary>
    /// Toggles through the State setter, so each call runs the matching door change.
    /// </summary>
    public void ShiftState()
    {
        if(state==Status.Off)
        {
            State = Status.On;
        }else
        {
            State = Status.Off;
        }
    }
    protected void OpenAllDoors()
    {
            //打开门，传达打开命令
        for (int i = 0; i < myControlDoor.Count; i++)
        {
            myControlDoor[i].SetBool("Open", true);
        }
    
    }
    protected void CloseAllDoors()
    {
        for (int i = 0; i < myControlDoor.Count; i++)
        {
            myControlDoor[i].SetBool("Open", false);
        }
        // After 0.59 s, if the switch is still Off, any disabled door colliders are re-enabled; if
        // it was switched On in the meantime, this is skipped.
        StartCoroutine(AsureCloseDoor(0.59f));
    }
    IEnumerator AsureCloseDoor(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if(state==Status.Off)
        {
            for (int i = 0; i < myControlDoor.Count; i++)
            {
                var door = myControlDoor[i].GetComponent<BoxCollider2D>();
                if (!door.enabled)
                  door.enabled = true;
            }
        }
    }
}
