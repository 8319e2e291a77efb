/*
 * Contract for a battle item. It holds an icon, an id, a WarShip user and target, cooldown and
 * countdown times, an effect name, held and used counts, and a last charge time. CanRelease tests
 * a user and target. ReleaseTo returns an IEnumerator, so Unity can run it as a coroutine.
 */
using System.Collections.Generic;
using System.Collections;

public interface PropertyItem
{
    string icon { get; set; }
    int propertyID { get; set; }
    WarShip User { get; set; }       //发动者
    float CDTime { get; set; }      //施放CD时间
    float lifeTime { get; set; }	//释放倒计时
    WarShip Target { get; set; }
    string skillEffect { get; set; }
    PropInfo propInfo { get;}

    IEnumerator ReleaseTo(WarShip Target);
    bool CanRelease(WarShip User, WarShip Target);
    /// <summary>
    /// 道具个数
    /// </summary>
    int propNum { get; set; }
    //上次扣费时间
    long lastTime { get; set; }
    /// <summary>
    /// 使用的个数
    /// </summary>
    int useNum { get; set; }

}
