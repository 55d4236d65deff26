/*
 * A tab button that shows or hides its linked content object and swaps its image, text colour and
 * outlines between normal and highlighted looks. The controller given through SetCtrl supplies
 * shared sprites when the tab has none of its own. ShowCondition and HideCondition are override
 * points that return true here.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabBase_OutLine : MonoBehaviour{

    public TabType_OutLine type;
    public GameObject objRelationCont;
    public Button btn;
    public Image img;
    public Text tx;
    public Color txNormalColor = new Color(106f / 255f, 89f / 255f, 81f / 255f);
    public Color txHighColor = new Color(1, 89f / 255f, 24f / 255f);

    public bool tag_useSelfSprite;
    public Sprite normalSprite;
    public Sprite highSprite;

    [HideInInspector]
    public TabCtrl_OutLine m_ctrl;

    /// <summary>
    /// With its own sprites, the tab needs both sprites set or it returns right after activating
    /// the content; text colour and outlines change only on the controller path.
    /// </summary>
    public virtual void ShowContent()
    {
        objRelationCont.SetActive(true);
        if(tag_useSelfSprite){
            if (normalSprite == null || highSprite == null){
                Debug.Log("没有同时放入自身常亮和高亮图");
                return;
            }
            img.sprite = highSprite;
        }
        else if (m_ctrl != null){
            img.sprite = m_ctrl.highSprite;
            tx.color = txHighColor;
            // Expects the first child to carry at least two Outline components, which are toggled
            // together as the highlight.
            transform.GetChild(0).GetComponents<Outline>()[0].enabled = true;
            transform.GetChild(0).GetComponents<Outline>()[1].enabled = true;
        }
    }

    public virtual void HideContent(bool selfSprite = false){
        objRelationCont.SetActive(false);
        if (tag_useSelfSprite){
            if (normalSprite == null || highSprite == null){
                Debug.Log("没有同时放入自身常亮和高亮图");
                return;
            }
            img.sprite = normalSprite;
        }
        else if (m_ctrl != null){
            img.sprite = m_ctrl.normalSprite;
        }
        // Runs even without a controller, unless the own-sprite check above has returned early.
        tx.color = txNormalColor;
        transform.GetChild(0).GetComponents<Outline>()[0].enabled = false;
        transform.GetChild(0).GetComponents<Outline>()[1].enabled = false;
    }

    public void SetCtrl(TabCtrl_OutLine p_ctrl){
        m_ctrl = p_ctrl;
    }



    /// <summary>
    /// 用于加入条件，当达成某条件时可激活标签显示
    /// 需要返回true
    /// <para></para>
    /// 默认入参：targetTab  当前将要显示的标签
    /// </summary>
    public virtual bool ShowCondition(TabBase_OutLine targetTab){
        return true;
    }

    /// <summary>
    /// 用于加入条件，当达成某条件时可激活标签关闭
    /// 需要返回true
    /// <para></para>
    /// 默认入参：targetTab  当前将要显示的标签
    /// </summary>
    public virtual bool HideCondition(TabBase_OutLine targetTab){
        return true;
    }
}
