using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

/// <summary>
/// 非矩形按钮组件，
/// 使用按钮上的UI image组件的响应最小透明度阈值（范围在0~1）
/// 设置Image属性：alphaHitTestMinimumThreshold = 0.1f;
/// </summary>

public class IrregularButton : MonoBehaviour
{
    void Awake()
    {
        var image = GetComponent<Image>();
        // Clicks on pixels below 10% alpha miss. The sprite texture must be readable.
        image.alphaHitTestMinimumThreshold = 0.1f;
    }
}
