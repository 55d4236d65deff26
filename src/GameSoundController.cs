/*
 * Holds one AudioSource per kind of UI and game feedback and gives each a play method, so other
 * scripts can trigger sounds without holding their own references. Awake stores the component in a
 * static field, which callers reach as GameSoundController._instance. Each method calls Play on
 * its one assigned source, and the item method picks that source from an ItemName value. All
 * sources need to be assigned in the Inspector before their play method is called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 遊戲聲音控制器
/// </summary>
public class GameSoundController : MonoBehaviour {

    /// <summary>
    /// Set in Awake and null until then; script execution order across objects is not fixed, so
    /// another script's Awake may run before it is assigned.
    /// </summary>
    public static GameSoundController _instance;

    // 點選的聲音
    public AudioSource click_Sound;

    // 點選失敗的聲音
    public AudioSource click_Failed_Sound;

    // 關閉遊戲畫面
    public AudioSource click_Close_Sound;

    // 物品的聲音
    public AudioSource item_BTC_Sound;

    // 物品的聲音
    public AudioSource item_Seeds_Sound;

    // 物品的聲音
    public AudioSource item_Goal_Sound;

    // 物品的聲音
    public AudioSource item_Car_Sound;

    // 物品的聲音
    public AudioSource item_Phone_Sound;

    // 物品的聲音
    public AudioSource item_Domain_Sound;

    // 物品的聲音
    public AudioSource item_Jade_Sound;

    // 物品的聲音
    public AudioSource item_White_Sound;

    // 花費金錢的聲音
    public AudioSource costMoney_Sound;

    // 增加金錢的聲音
    public AudioSource addMoney_Sound;

    // 事件特別好的聲音
    public AudioSource event_GoodSound;

    // 事件特別壞的聲音
    public AudioSource event_BadSound;

    // 出現文本的聲音
    public AudioSource textShow_Sound;

    // 獲得成就和獎勵的聲音
    public AudioSource achievementShow_Sound;

    // 掛機委託成功的聲音
    public AudioSource onHookEntrustSuccess_Sound;

    private void Awake() {
        // No check for an existing instance, so the most recent component to wake replaces any
        // earlier one.
        _instance = this;
    }

    /// <summary>
    /// 播放點擊按鈕的聲音回饋
    /// </summary>
    public void PlayOnClickButtonSound() {
        // AudioSource.Play restarts a clip that is already playing, so rapid clicks cut off the
        // previous sound instead of layering it.
        click_Sound.Play();
    }

    /// <summary>
    /// 播放點擊按鈕這個動作失敗的聲音回饋
    /// </summary>
    public void PlayOnClickButtonFailedSound() {
        click_Failed_Sound.Play();
    }

    /// <summary>
    /// 點擊關閉按鈕的聲音回饋
    /// </summary>
    public void PlayOnClickButtonCloseSound() {
        click_Close_Sound.Play();
    }

    /// <summary>
    /// 播放點選遊戲物品的聲音回饋
    /// </summary>
    /// <param name="t_ItemName"></param>
    public void PlayOnClickItemSound(ItemName t_ItemName) {
        // Each listed ItemName maps to its own source; for example, ItemName.Car plays
        // item_Car_Sound.
        switch (t_ItemName) {
            case ItemName.BTC:
                item_BTC_Sound.Play();
                break;

            case ItemName.Seeds:
                item_Seeds_Sound.Play();
                break;

            case ItemName.Goal:
                item_Goal_Sound.Play();
                break;

            case ItemName.Car:
                item_Car_Sound.Play();
                break;

            case ItemName.Phone:
                item_Phone_Sound.Play();
                break;

            case ItemName.Domain:
                item_Domain_Sound.Play();
                break;

            case ItemName.Jade:
                item_Jade_Sound.Play();
                break;
            case ItemName.White:
                item_White_Sound.Play();
                break;
            // Any ItemName value without a case plays nothing and raises no error.
            default:
                break;
        }
    }

    /// <summary>
    /// 花費金錢的聲音
    /// </summary>
    public void PlayCostMoneySound() {
        // An unassigned source makes Play throw, as with every play method here.
        costMoney_Sound.Play();
    }

    /// <summary>
    /// 增加金錢的聲音
    /// </summary>
    public void PlayAddMoneySound() {
        addMoney_Sound.Play();
    }

    /// <summary>
    /// 事件特別好聲音
    /// </summary>
    public void PlayEventGoodSound() {
        event_GoodSound.Play();
    }

    /// <summary>
    /// 事件特別壞的聲音
    /// </summary>
    public void PlayEventBadSound() {
        event_BadSound.Play();
    }

    /// <summary>
    /// 文字出現的聲音
    /// </summary>
    public void PlayTextShowSound() {
        textShow_Sound.Play();
    }

    /// <summary>
    /// 獲得獎勵的聲音
    /// </summary>
    public void PlayAchievemtnShowSound() {
        achievementShow_Sound.Play();
    }

    /// <summary>
    /// 掛機委託成功的聲音
    /// </summary>
    public void PlayOnHookEntrustSuccess() {
        onHookEntrustSuccess_Sound.Play();
    }
}
