/*
 * Swaps a button between two looks: pointer down sets SpriteClick and colorClick, and pointer up
 * restores SpriteNormal and colorNormal. Start replaces the img and btn_text set in the inspector
 * with this object's Image and its first child Text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OnBtnClickChange : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Color32 colorNormal;
    public Color32 colorClick;
    public Image img;
    public Sprite SpriteNormal;
    public Sprite SpriteClick;
    public Text btn_text;
    // Use this for initialization
    void Start()
    {
        img = transform.GetComponent<Image>();
        btn_text = transform.GetComponentInChildren<Text>();

        img.sprite = SpriteNormal;
        btn_text.color = colorNormal;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        img.sprite = SpriteClick;
        btn_text.color = colorClick;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        img.sprite = SpriteNormal;
        btn_text.color = colorNormal;
    }
}
