/*
 * Component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;

public class CrossServerBuffRewardTip : MonoBehaviour // 南海试炼增益奖励说明
{

    void Start()
    {

    }

    void Update()
    {

    }
}
