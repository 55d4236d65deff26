/*
 * Turns an Identity value into one of three sprites on a single image, so identity_Sprites must
 * hold the Difficult, Normal and simple sprites in that order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 身份标识控制器
/// </summary>
public class IdentityController : MonoBehaviour
{
    public Sprite[] identity_Sprites;
    public Image identity_Image;
    
    public void Init(Identity m_Identity)//初始化传入身份标识参数选择对应的身份标识
    {
        identity_Image.enabled = true;
        switch (m_Identity)
        {
            case Identity.Difficult:
                identity_Image.sprite = identity_Sprites[0];
                break;
            case Identity.Normal:
                identity_Image.sprite = identity_Sprites[1];
                break;
            case Identity.simple:
                identity_Image.sprite = identity_Sprites[2];
                break;
            // An unlisted value still enables the image but leaves its previous sprite in place.
            default:
                break;
        }
    }
}
