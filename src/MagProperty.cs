/*
 * Holds an object's magnetic polarity (N, S or normal) and its effect objects. Setting N or S
 * shows the matching effect, hides the other, plays a sound and, when coming from normal, clears
 * the magic link. Setting normal turns off the magic trigger and hides the previous effect.
 * SetMyMagPro resolves contact between two such objects: a neutral one copies the other's
 * polarity, two different non-neutral ones both become neutral, and that cancellation turns the
 * magic link on when this object has a BigMagic and the other is a Player.
 */
using UnityEngine;

public class MagProperty : MonoBehaviour
{
   
    protected Mag magPro;

    public Mag initialPro;
    public Mag MagPro { 
        get => magPro;
        set
        {
            //设置自身磁性的时候将特效激活
            if (value == Mag.N)
            {
                if (NPar != null)
                {
                    if (SPar.activeSelf)
                        SPar.SetActive(false);

                    NPar.SetActive(true);
                }
                //如果之前是中性，则退出变身磁场
                if(magPro==Mag.normal&&bigMagic!=null)
                {
                    bigMagic.IsInMagic = false;
                }
                AudioManager.Instance.PlayAudio("NS");
            }
            else if( value == Mag.S)
            {
                if (SPar != null)
                {
                    if (NPar.activeSelf)
                        NPar.SetActive(false);
                    SPar.SetActive(true);
                }
                if (magPro == Mag.normal && bigMagic != null)
                {
                    bigMagic.IsInMagic = false;
                }
                AudioManager.Instance.PlayAudio("NS");
       
           
            }
            //如果被设置为中性则退出磁场并将特效隐藏
            else
            {
                if(bigMagic!=null)
                {
                    bigMagic.MagicTriggerEnable(false);
                }
              // magPro still holds the old value here, which decides which effect to hide.
              if(magPro==Mag.N)
                {
                    if (NPar != null)
                    NPar.SetActive(false);
                }
              else if(magPro==Mag.S)
                {
                    if (SPar != null)
                        SPar.SetActive(false);
                }

            }

            //记录自身现在磁性
            magPro = value;

            
        }
            
    }
    //设置磁性的函数
    public void SetMyMagPro(MagProperty otherPro)
    {
        // Equal polarities return early, so the code below only sees differing values.
        if(otherPro.MagPro==magPro)
        {
            return;
        }
        //如果碰撞前自己是中性，则自己设置为与敌方相同
        if(magPro==Mag.normal)
        {
         
            MagPro=otherPro.MagPro;
        }
        else
        {
            //如果碰撞后对方是中性，则不管
            if (otherPro.MagPro == Mag.normal)
                return;
            else
            //到这尽可能为对方与自己磁性相反的情况，就将两个都设置为中性
            MagPro = Mag.normal;
            // This runs only when both were non-neutral and different, because the earlier returns
            // cover every other case.
            otherPro.MagPro = Mag.normal;
            if(bigMagic!=null)
            {
                Debug.Log(otherPro.tag);
                if(otherPro.tag=="Player")
                {
                    bigMagic.IsInMagic = true;
                }
            }
           
        }
    }
    public GameObject NPar;
    public GameObject SPar;

    
    public BigMagic bigMagic;

}
