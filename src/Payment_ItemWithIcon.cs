/*
 * A payment option showing an icon and name; clicking it calls the stored IPayment's Pay with this
 * item's name and number.
 */
using UnityEngine;
using UnityEngine.UI;

public class Payment_ItemWithIcon : MonoBehaviour {
    public IPayment m_iPayment;
    [HideInInspector]
    public int num;
    public Image icon;
    [HideInInspector]
    public string iconName = string.Empty;
    public Text txName;
    [HideInInspector]
    public string itemName = string.Empty;
    public Button btn;

    public void Init(int pNum, IPayment pIPayment)
    {
        this.num = pNum;
        this.m_iPayment = pIPayment;
        // iconName and itemName must be set before Init, since both are read here.
        this.icon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Payment[iconName];
        this.txName.text = itemName;
        // Each Init call adds two more listeners and keeps the earlier ones.
        this.btn.onClick.AddListener(() =>
        {
            m_iPayment.Pay(itemName,pNum);
        });
        this.btn.onClick.AddListener(GameSoundController._instance.PlayOnClickButtonSound);
    }
}
