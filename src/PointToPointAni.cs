/*
 * Moves the object in three phases: from a start point to a randomly offset point, then a jitter
 * in place, then on to a target. Init records both endpoints and hides the object, and Move rolls
 * a new scale, offset point and final-leg duration before showing it. FixedUpdate runs whichever
 * of the three trigger flags is set, advancing that phase's normalized timer and handing over to
 * the next phase when it reaches 1. After the last phase the object is destroyed if tag_test is
 * set, otherwise hidden for reuse.
 */
using UnityEngine;

public class PointToPointAni : MonoBehaviour
{
    public bool tag_test = false; //用于测试

    //缩放
    [Header("缩放(对XY轴同时生效)")]
    public float scaleMin = 1.0f;
    public float scaleMax = 1.0f;

    //位置抖动偏移
    [Header("距离起始点远近的随机值(对X轴生效)")]
    public float rdPositionMin_X = -150;
    public float rdPositionMax_X = 150;
    [Header("距离起始点远近的随机值(对Y轴生效)")]
    public float rdPositionMin_Y = -150;
    public float rdPositionMax_Y = 150;

    //设置三个点
    Vector3 startPoint; //起始点
    Vector3 randomPoint; //距离起始点一定距离的点
    Vector3 targetPoint; //终点

    //三个过场点
    [Header("起始点到随机点的过场时间")]
    public float lifetime1 = 1.8f;
    [Header("抖动时间")]
    public float lifetime2 = 0.9f;
    [Header("抖动点到最终目标点的行进时长随机值")]
    public float rdLifeTime3Min = 0.5f;
    public float rdLifeTime3Max = 2.0f;
    float lifetime3;

    float lifetimer1;
    float lifetimer2;
    float lifetimer3;

    //过场点1，2，3
    bool AnimTrigger1;
    bool AnimTrigger2;
    bool AnimTrigger3;

    //抖动范围
    [Header("抖动范围")]
    public float shakeDistance = 20.0f;

    //每一次创建的翻滚的数值计算
    void SetRandom()
    {
        // The float overload of Random.Range includes both bounds, so the defaults of 1 and 1 give
        // scale 1; Z scale is set to 0.
        float rdScale = Random.Range(scaleMin, scaleMax);
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        rect.localScale = new Vector3(rdScale, rdScale, 0);

        lifetime3 = Random.Range(rdLifeTime3Min, rdLifeTime3Max);

        float _X = Random.Range(rdPositionMin_X, rdPositionMax_X);
        float _Y = Random.Range(rdPositionMin_Y, rdPositionMax_Y);

        // The offset is added to a world position: startPoint (0,0,0) with _X 100 and _Y -50 gives
        // randomPoint (100,-50,0).
        randomPoint = startPoint + new Vector3(_X, _Y, 0);

        AnimTrigger1 = true;
        AnimTrigger2 = false;
        AnimTrigger3 = false;
    }

    //初始化
    public void Init(Transform p1, Transform p2)
    {
        // Move must follow Init, because SetRandom builds randomPoint from startPoint.
        startPoint = p1.position;
        targetPoint = p2.position;
        transform.position = startPoint;
        gameObject.SetActive(false);
    }

    //开始移动
    public void Move()
    {
        SetRandom();
        transform.position = startPoint;

        AnimTrigger1 = true;
        AnimTrigger2 = false;
        AnimTrigger3 = false;

        gameObject.SetActive(true);
    }


    void FixedUpdate()
    {
        if (AnimTrigger1)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so with 0.02 and lifetime1 1.8
            // the timer gains about 0.011 per step and the leg takes about 90 steps; Lerp clamps t
            // at 1, so the last step lands on randomPoint.
            lifetimer1 += Time.deltaTime / lifetime1;
            transform.position = Vector3.Lerp(startPoint, randomPoint, lifetimer1);

            if(lifetimer1 >= 1.0f)
            {
                AnimTrigger1 = false;
                AnimTrigger2 = true;
                AnimTrigger3 = false;

                // Zeroing all three timers lets the next phase start from 0.
                lifetimer1 = 0;
                lifetimer2 = 0;
                lifetimer3 = 0;
            }
        }
        else if (AnimTrigger2)
        {
            lifetimer2 += Time.deltaTime / lifetime2;
            // The jitter drifts from the current position; phase 3 then lerps from randomPoint,
            // not from the jittered spot.
            transform.position = Shake(transform.position, shakeDistance);

            if (lifetimer2 >= 1.0f)
            {
                AnimTrigger1 = false;
                AnimTrigger2 = false;
                AnimTrigger3 = true;

                lifetimer1 = 0;
                lifetimer2 = 0;
                lifetimer3 = 0;
            }
        }
        else if (AnimTrigger3)
        {
            lifetimer3 += Time.deltaTime / lifetime3;
            transform.position = Vector3.Lerp(randomPoint, targetPoint, lifetimer3);

            if (lifetimer3 >= 1.0f)
            {
                AnimTrigger1 = false;
                AnimTrigger2 = false;
                AnimTrigger3 = false;

                lifetimer1 = 0;
                lifetimer2 = 0;
                lifetimer3 = 0;

                //用于测试，自动化摧毁预制体
                if (tag_test)
                {
                    Destroy(gameObject);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    Vector3 Shake(Vector3 pos, float speed)//震动
    {
        // Integer Random.Range excludes its maximum, giving 0 to 3 and so one of four directions;
        // with speed 20 and a 0.02 step, each move is 0.4 units.
        int index = Random.Range(0, 4);

        switch (index)
        {
            case 0:
                pos += Vector3.left * speed * Time.deltaTime; break;
            case 1:
                pos += Vector3.right * speed * Time.deltaTime; break;
            case 2:
                pos += Vector3.up * speed * Time.deltaTime; break;
            case 3:
                pos += Vector3.down * speed * Time.deltaTime; break;
        }

        return pos;
    }
}
