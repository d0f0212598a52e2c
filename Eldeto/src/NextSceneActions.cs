using UnityEngine;

/// <summary>
/// GlobalInit 在每个场景加上的组件; 代码里没有交给它的动作
/// </summary>
public class NextSceneActions : MonoBehaviour
{
}
