using UnityEngine;

//变身箱子的脚本
public class TransformerType : MonoBehaviour
{
    //箱子类型
    public TransType transType;
}
