/*
 * Keeps per-ship cannon settings (sight axes, scale, position and base flag) that are saved in
 * ShipCannnonInfo.xml. CannonPool loads the whole file into one static ShipCannnonInfo, either on
 * Read or on the first GetInfo call, and finds a cannon by ship name and list index. ShipXML and
 * CannonXML record a WarShip's cannons through implicit conversions, and CannonXML.SetCannon
 * writes the stored values back onto a Cannon. Loading uses the file under
 * Application.dataPath/Resources/Data when it exists and the packaged Resources asset when it does
 * not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

///主炮专用
public class CannonPool : IDatabase
{
    /// <summary>
    /// Null until InitTable or ReRead assigns it, and also null if the load result is not a
    /// ShipCannnonInfo, because the casts use 'as'.
    /// </summary>
    private static ShipCannnonInfo tableInfo;

    public static CannonXML GetInfo(string shipname, int cannonID)
    {
        if (tableInfo == null)
        {
            // The table loads on first use, so GetInfo works even when Read has not run.
            InitTable();
        }

        if (tableInfo != null)
        {
            foreach (ShipXML xml in tableInfo.allShips)
            {
                if (xml.name == shipname)
                {
                    // cannonID is a position in the ship's cannons list, so a value outside it
                    // throws. When several ships share a name, the first one wins.
                    return xml.cannons[cannonID];
                }
            }
            Debug.LogError("未找到: " + shipname + " 的信息");
            return null;
        }
        else
        {
            Debug.LogError("tableInfo 未赋值!");
            // Reached only when loading still left the table null.
            throw new Exception("Error: table is not assigned, but you are still trying to access it!");
        }
    }

    private static void InitTable()
    {
        // A copy on disk is tried first. When it is absent, the asset bundled under Resources is
        // loaded by its path without the extension.
        if (XMLReaderWriter.CheckExists(Application.dataPath + "/Resources/Data/ShipCannnonInfo.xml"))
        {
            tableInfo = XMLReaderWriter.Load(Application.dataPath + "/Resources/Data/ShipCannnonInfo.xml", typeof(ShipCannnonInfo)) as ShipCannnonInfo;
        }
        else//首次加载，此时文件不存在
        {
            tableInfo = XMLReaderWriter.LoadResource("Data/ShipCannnonInfo", typeof(ShipCannnonInfo)) as ShipCannnonInfo;
        }
    }

    public override IEnumerator Read()
    {
        InitTable();

        if (tableInfo != null)
        {
            Debug.Log("Load :" + Application.persistentDataPath + "/Resources/Data/ShipCannnonInfo.xml Success!");
        }
        else
        {
            Debug.Log("Load :" + Application.persistentDataPath + "/Resources/Data/ShipCannnonInfo.xml Faile!");
        }
        yield break;
    }

    public override IEnumerator ReRead()
    {
        // Unlike InitTable, this reads only the disk file, with no existence check and no
        // Resources fallback, and whatever it returns replaces the table.
        tableInfo = XMLReaderWriter.Load(Application.dataPath + "/Resources/Data/ShipCannnonInfo.xml", typeof(ShipCannnonInfo)) as ShipCannnonInfo;
        yield break;
    }
}

//***************************************
//请确保以下类的序列化是正确的!
//包括需要序列化的变量是否被定义为 Public!
//包括需要序列化的变量类型是否被定义为 简单类 (一般只用 float|double|Vector3类|Color类|自定义类型|以及各类的List )!
//包括线程的 /Resouces/Data/ShipCannnonInfo.xml 文件是否有同步!
//为什么xml序列化的文件会提交到github上? 还是因为方便修改，否则美术还要在/Resources/目录(放到真机目录/Application.persistentDataPath/Resources/Data/)下修改指到数据................
//***************************************
///(配置炮口参数专用)记录舰船各项参数,并保存在 Assets/Resources/Data/ShipCannnonInfo.xml
[SerializeField]
public class ShipCannnonInfo
{
    public List<ShipXML> allShips;

    public ShipCannnonInfo()
    {
        allShips = new List<ShipXML>();
    }

    /// <summary>
    /// 如果ship属于list ? index : -1
    /// </summary>
    public int CheckExists(string name)
    {
        if (allShips != null)
        {
            for (int i = 0; i < allShips.Count; i++)
            {
                if (allShips[i].name.Equals(name))
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// A ship that is already stored is removed and the new entry is appended, so a replaced ship
    /// moves to the end of the list. The WarShip is turned into a ShipXML here, capturing its
    /// cannons as they are now.
    /// </summary>
    public void AddInfo(WarShip ship)
    {
        int index = CheckExists(ship.name);

        if (index >= 0)
        {
            allShips.RemoveAt(index);
        }
        allShips.Add(ship);
    }

    /// <summary>
    /// Same linear search as CheckExists, but it returns the entry itself or null.
    /// </summary>
    public ShipXML GetShipInfo(string name)
    {
        if (allShips != null)
        {
            for (int i = 0; i < allShips.Count; i++)
            {
                if (allShips[i].name.Equals(name))
                {
                    return allShips[i];
                }
            }
        }

        return null;
    }
}

//***************************************
//请确保以下类的序列化是正确的!
//包括需要序列化的变量是否被定义为 Public!
//包括需要序列化的变量类型是否被定义为 简单类 (一般只用 float|double|Vector3类|Color类|自定义类型|以及各类的List )!
//包括线程的 /Resouces/Data/ShipCannnonInfo.xml 文件是否有同步!
//为什么xml序列化的文件会提交到github上? 还是因为方便修改，否则美术还要在/Resources/目录(放到真机目录/Application.persistentDataPath/Resources/Data/)下修改指到数据................
//***************************************
///炮口和舰船参数也需要序列化
[SerializeField]
public class ShipXML
{
    public string name;
    public List<CannonXML> cannons;

    public ShipXML()
    {
        name = string.Empty;
        cannons = new List<CannonXML>();
    }

    /// <summary>
    /// belongTo is set before each CannonXML is built, because the two-argument constructor uses
    /// belongTo.name to read saved values when a cannon has no newCannon. The index i becomes the
    /// cannonID that GetInfo later uses.
    /// </summary>
    public ShipXML(WarShip ship)
    {
        name = ship.name;
        cannons = new List<CannonXML>();
        for (int i = 0; i < ship.cannons.Length; i++)
        {
            ship.cannons[i].belongTo = ship;
            cannons.Add(new CannonXML(ship.cannons[i], i));
        }
    }

    public static implicit operator ShipXML(WarShip ship)
    {
        return new ShipXML(ship);
    }
}

///炮口参数
[SerializeField]
public class CannonXML
{
    public Vector3 left;//炮口左瞄轴
    public Vector3 right;//炮口右瞄轴
    /// <summary>
    /// localScale and localPosition of a main cannon's model. They are zero for other cannon types.
    /// </summary>
    public Vector3 size;
    public Vector3 position;
    public bool axis;
    public bool needBase;//是否拥有炮座

    /// <summary>
    /// position stays at Vector3.zero and needBase stays false.
    /// </summary>
    public CannonXML()
    {
        left = Vector3.left;
        right = Vector3.right;
        size = Vector3.one;
        axis = false;
    }

    /// <summary>
    /// Unlike the two-argument constructor, this reads newCannon.transform without checking that
    /// newCannon exists.
    /// </summary>
    public CannonXML(Cannon c)
    {
        left = c.leftSightAxis;
        right = c.righSightAxis;
        if (c.cannonType == ArtilleryType.Main)
        {
            needBase = c.needBase;
            size = c.newCannon.transform.localScale;
            position = c.newCannon.transform.localPosition;
        }
        else
        {
            size = Vector3.zero;
            position = Vector3.zero;
        }
    }

    public CannonXML(Cannon c, int id)
    {
        left = c.leftSightAxis;
        right = c.righSightAxis;
        if (c.cannonType == ArtilleryType.Main)
        {
            needBase = c.needBase;
            // Unity's object test is false both for null and for a destroyed object. In that case
            // the size and position saved earlier for the same ship and index are reused.
            if (c.newCannon)
            {
                size = c.newCannon.transform.localScale;
                position = c.newCannon.transform.localPosition;
            }
            else
            {
                CannonXML info = CannonPool.GetInfo(c.belongTo.name, id);
                size = info.size;
                position = info.position;
            }
        }
        else
        {
            size = Vector3.zero;
            position = Vector3.zero;
        }
    }

    public void SetCannon(Cannon c)
    {
        c.leftSightAxis = left;
        c.righSightAxis = right;
        // Saved scale and position apply only when the cannon's parent object is named "Cannon".
        // Otherwise the transform gets unit scale and zero position.
        if (c.transform.parent.name == "Cannon")
        {
            c.transform.localScale = size;
            c.transform.localPosition = position;
        }
        else
        {
            c.transform.localScale = Vector3.one;
            c.transform.localPosition = Vector3.zero;
        }

        // The radius is multiplied, not assigned. A radius of 2 with size.x 1.5 becomes 3, and a
        // second call makes it 4.5.
        c.radius *= size.x;
        if (!needBase)
        {
            // Unity carries out Destroy after the current frame update, not at once.
            if (c.cannonBase)
                GameObject.Destroy(c.cannonBase);
        }
    }

    public static implicit operator CannonXML(Cannon cannon)
    {
        return new CannonXML(cannon);
    }
}
