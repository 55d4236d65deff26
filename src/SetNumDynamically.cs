/*
 * Provides a coroutine that animates a Text label counting from one number to another over a given
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class SetNumDynamically : MonoBehaviour
{

    /// <summary>
    /// Takes stepNum = timeNum / fixedDeltaTime increments but yields once per frame, e.g. 1 s at
    /// 0.02 gives 50 steps, so 0 to 100 adds 2 each frame. Convert.ToInt32 rounds for display, and
    /// the step that passes the target writes targetNum exactly. Equal start and target only show
    /// baseNum.
    /// </summary>
    public static IEnumerator SetNumByAdding(int targetNum, float timeNum, Text targetText, string preStr = "", float baseNum = 0f){
        float stepNum = timeNum / Time.fixedDeltaTime;
        if (targetNum >= baseNum){
            float addNum = 1f * (targetNum - baseNum) / stepNum;
            targetText.text = preStr + System.Convert.ToInt32(baseNum);
            while (baseNum < targetNum){
                baseNum += addNum;
                if (baseNum > targetNum){
                    targetText.text = preStr + System.Convert.ToInt32(targetNum);
                    break;
                } else{
                    targetText.text = preStr + System.Convert.ToInt32(baseNum);
                }
                yield return null;
            }
        } else{
            float addNum = 1f * (targetNum - baseNum) / stepNum;
            targetText.text = preStr + System.Convert.ToInt32(baseNum);
            while (targetNum < baseNum){
                baseNum += addNum;
                if (baseNum < targetNum){
                    targetText.text = preStr + System.Convert.ToInt32(targetNum);
                    break;
                } else{
                    targetText.text = preStr + System.Convert.ToInt32(baseNum);
                }
                yield return null;
            }
        }
    }
}
