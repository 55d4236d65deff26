/*
 * Spawns createCount copies of PreCoin as children of p1, and each flies from p1 to p2 at once.
 * Move is only an entry point that calls CreateCoin.
 */
using UnityEngine;

public class PointToPointAniCtrl : MonoBehaviour
{
    public Transform p1;
    public Transform p2;
    public GameObject PreCoin;
    bool tag_aniCreated = false; //是否已创建运动物体
    public int createCount = 5; //一次发射的数量

    public void CreateCoin()
    {
        for (int i = 0; i < createCount; i++)
        {
            GameObject smallCoin = Instantiate(PreCoin, p1);
            PointToPointAni smallCoinController = smallCoin.GetComponent<PointToPointAni>();

            // This makes each coin destroy itself on arrival.
            smallCoinController.tag_test = true;
            smallCoinController.Init(p1, p2);
            smallCoinController.Move();
        }
    }

    public void Move()
    {
        CreateCoin();
    }
}
