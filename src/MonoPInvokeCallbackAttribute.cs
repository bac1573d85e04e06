/*
 * Sealed attribute taking a type argument and keeping no state.
 */
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    // 指明非托管函数应转换到的托管方法Type
    public MonoPInvokeCallbackAttribute(System.Type type)
    {
        
    }
}
