/*
 * Drives the fleet section of the ship-house panel. It shows the slots of the selected fleet,
 * fills the idle-ship list through the panel's filter, and totals the fleet's fight power. Init
 * must run first: it stores the panel that Refresh reads, selects fleet one and wires the team
 * buttons. A team click updates SelectShipTeam, WarShipTeam and shipTeamPosList on the ship-house
 * controller, which is fetched from the player on every access, and then calls Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 舰队
/// </summary>
public class ShipTeam : MonoBehaviour
{

    #region 万恶的成员区

    //船屋面板
    private ShipHousePanel shipHousePanel;
    //船屋控制器
    private ShipHouseController shiphouseController { get { return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse); } }
    //舰队位置
    public List<ShipTeamPosItem> ShipTeamPosItemList;
    //船队战斗力文字
    public UILabel labFightPower;
    //战队按钮
    public List<UISprite> TeamBtn;

    #endregion

    #region 万恶的方法区

    //开始展示之前，更新数据
    public void Refresh()
    {
        var player = GameManager.GetInstance().GetPlayer();

        //更新队伍数据
        for (int i = 0; i < shiphouseController.shipTeamPosList.Count; i++)
        {
            ShipTeamPos shipTeamPos = shiphouseController.shipTeamPosList[i];
            // Items are matched to positions by index, so ShipTeamPosItemList needs at least as
            // many entries as shipTeamPosList.
            ShipTeamPosItemList[i].SetItemValue(shipTeamPos);
        }

        //获取战舰控制器
        var wardhipcontroller = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);

        //更新闲置船列表
        shipHousePanel.shipListItem.SetItemValue(shipHousePanel.FilterShip(shiphouseController.GetShipOnFree()));

        // Empty slots add nothing; ships of 1200 and 800 beside one empty slot show "2000".
        int fp = 0;
        foreach (ShipTeamPosItem shipTeamPositem in ShipTeamPosItemList)
        {
            if (shipTeamPositem.shipTeamPos.ship != null)
            {
                fp += shipTeamPositem.shipTeamPos.ship.GetFightProperty().fightPower;
            }
        }
        labFightPower.text = fp.ToString();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init (ShipHousePanel panel )
    {
        // Refresh reads this panel, so Refresh before Init has no panel to use.
        this.shipHousePanel = panel;

        //初始为一舰队
        shiphouseController.SelectShipTeam = shiphouseController.All_Ship_TeamList[1];
        // Fleets are looked up from key or index 1 upward, matching the button numbers in
        // ChooseTeam.
        shiphouseController.shipTeamPosList = shiphouseController.All_Ship_TeamList[1].TeamList;
        for (int i = 0; i < TeamBtn.Count; i++)
        {
            // The buttons are named as ChooseTeam reads them; there are as many as fleets.
            TeamBtn[i].name = "Team_Btn" + (i + 1);
            // Buttons past TeamCount are hidden but still get the click handler.
            TeamBtn[i].gameObject.SetActive(i < ShipHouseController.TeamCount);
            UIEventListener.Get(TeamBtn[i].gameObject).onClick = ChooseTeam;
        }
        ArenaPanel.Button(gameObject, "BtnExplain").onClick = go => ShowExplain();
    }

    //按钮点击事件
    private void DownOnClick(GameObject sender )
    {
    }

    //选择战队
    private void ChooseTeam(GameObject sender)
    {
        // A sender name outside Team_Btn1 to Team_Btn5 keeps the previous selection, yet the lines
        // below still copy it and refresh.
        switch (sender.name)
        {
            case "Team_Btn1": shiphouseController.SelectShipTeam = shiphouseController.All_Ship_TeamList[1]; break;
            case "Team_Btn2": shiphouseController.SelectShipTeam = shiphouseController.All_Ship_TeamList[2]; break;
            case "Team_Btn3": shiphouseController.SelectShipTeam = shiphouseController.All_Ship_TeamList[3]; break;
            case "Team_Btn4": shiphouseController.SelectShipTeam = shiphouseController.All_Ship_TeamList[4]; break;
            case "Team_Btn5": shiphouseController.SelectShipTeam = shiphouseController.All_Ship_TeamList[5]; break;
        }

        // The chosen fleet is the one the fleet requests take (the arena's fleet save, the world boss lineup).
        shiphouseController.WarShipTeam = shiphouseController.SelectShipTeam;
        //更改引用（数据队列更新了，引用也应该跟着更新）
        shiphouseController.shipTeamPosList = shiphouseController.SelectShipTeam.TeamList;

        //更新面板
        Refresh();
    }

    //显示说明图
    public void ShowExplain()
    {
        // Opens the fleet help tip; ClosedExplain does nothing.
        TipManager.GetInstance().ShowHelpTip(GameHelpType.FLEET);
    }
    //关闭说明图
    public void ClosedExplain()
    { 
    }

    #endregion
}
