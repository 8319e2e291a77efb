/*
 * Init prepares the template rows and the request group once. Show sends GuildAction requests for
 * the player's guild and the guild list, and Refresh draws whatever the guild controller currently
 * holds. Refresh splits on HasGuild: without a guild it hides the guild views and lists other
 * guilds next to the founding group. With a guild it fills the guild labels and member grid, and
 * it refreshes the request and contribution views only while they are open. Each list is rebuilt
 * by deleting its children and cloning an inactive template.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The guild: without one, the founding group; with one, its name, level, president, members
/// (copies of memberItem) and, on btnApplyList, the join requests.
/// </summary>
public class GuildPanel : BasePanel
{
    public CreateGroup createGroup;
    public GameObject btnCreate;
    public UIGrid guildListGrid;
    public GuildListItem guildListItem;
    public GameObject guildObj;
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labPresident;
    public UILabel labNumber;
    public UILabel labPosition;
    public UIGrid memberGrid;
    public GuildMemberItem memberItem;
    public GameObject btnApplyList;
    public ApplyListGroup applyGroup;
    public GameObject btnContribution;
    public TechnologyGroup technologyGroup;
    public UIGrid conGrid;
    public ContributionItem conItem;

    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public override IEnumerator Init()
    {
        // The templates are deactivated so that only the clones added in Refresh show; each clone
        // is activated after NGUITools.AddChild copies it.
        memberItem.gameObject.SetActive(false);
        guildListItem.gameObject.SetActive(false);
        // The request list shows pages of 5 rows.
        while (applyGroup.Apply_List.Count > 5)
        {
            // Always removes index 5, so each pass drops the sixth row until only five remain, and
            // the removed rows' objects are destroyed as well.
            Destroy(applyGroup.Apply_List[5].gameObject);
            applyGroup.Apply_List.RemoveAt(5);
        }
        // The request table scrolls in a clipped panel, as the prefab has it.
        applyGroup.table.gameObject.AddComponent<UIPanel>();
        applyGroup.Init();
        ArenaPanel.Button(applyGroup.gameObject, "BtnNextPage").onClick = go => applyGroup.NextPage();
        ArenaPanel.Button(applyGroup.gameObject, "BtnLastPage").onClick = go => applyGroup.LastPage();
        ArenaPanel.Button(applyGroup.gameObject, "BtnTopLeft").onClick = go => applyGroup.TopLeft();
        ArenaPanel.Button(applyGroup.gameObject, "BtnTopRight").onClick = go => applyGroup.TopRight();
        applyGroup.gameObject.SetActive(false);
        conItem.gameObject.SetActive(false);
        // The contribution button needs a collider to receive NGUI clicks, and every clone made in
        // Refresh copies that collider.
        conItem.Btn_Con.AddComponent<BoxCollider>();
        technologyGroup.gameObject.SetActive(false);
        // Opening the contribution view also requests the technology data; Refresh fills the view
        // only while it is active.
        UIEventListener.Get(btnContribution).onClick = delegate
        {
            technologyGroup.gameObject.SetActive(true);
            GuildAction.GetInstance().RequestTechnology();
        };
        UIEventListener.Get(btnCreate).onClick = delegate { createGroup.AppplyCreate(); };
        UIEventListener.Get(btnApplyList).onClick = delegate
        {
            applyGroup.gameObject.SetActive(true);
            GuildAction.GetInstance().RequestApplyList();
        };
        return base.Init();
    }

    public override IEnumerator Show()
    {
        GuildAction.GetInstance().RequestGuildInfo();
        GuildAction.GetInstance().RequestGuildList();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        bool has = guildController.HasGuild();
        createGroup.gameObject.SetActive(!has);
        btnCreate.SetActive(!has);
        guildObj.SetActive(has);
        btnApplyList.SetActive(has);
        btnContribution.SetActive(has);
        guildListGrid.gameObject.SetActive(!has);
        if (!has)
        {
            // Only the no-guild branch closes the request and technology groups, so leaving a
            // guild hides them.
            applyGroup.gameObject.SetActive(false);
            technologyGroup.gameObject.SetActive(false);
            createGroup.Refresh();
            DelAllItem(guildListGrid);
            foreach (Guild g in guildController.GuildList)
            {
                GameObject go = NGUITools.AddChild(guildListGrid.gameObject, guildListItem.gameObject);
                go.SetActive(true);
                go.GetComponent<GuildListItem>().SetItemValue(g);
            }
            guildListGrid.Reposition();
            return;
        }
        Guild guild = guildController.MyGuild;
        labName.text = guild.Name;
        labLevel.text = "Lv" + guild.Level;
        labPresident.text = guild.PresidentName;
        labNumber.text = guild.NowNumber.ToString();
        // MyPosition is narrowed to a byte for the name lookup, and unknown positions read as
        // Member.
        labPosition.text = GuildPlayer.GetPosNameByPos((byte)guildController.MyPosition);
        DelAllItem(memberGrid);
        foreach (GuildPlayer p in guild.GetPlayerList())
        {
            GameObject go = NGUITools.AddChild(memberGrid.gameObject, memberItem.gameObject);
            go.SetActive(true);
            go.GetComponent<GuildMemberItem>().SetItemValue(p);
        }
        memberGrid.Reposition();
        if (applyGroup.gameObject.activeSelf)
        {
            applyGroup.Refresh();
        }
        // The contribution grid is cleared on every refresh but refilled only while the technology
        // view is open.
        DelAllItem(conGrid);
        if (technologyGroup.gameObject.activeSelf)
        {
            technologyGroup.Refresh();
            foreach (ContributionData data in guild.GetConData())
            {
                GameObject go = NGUITools.AddChild(conGrid.gameObject, conItem.gameObject);
                go.SetActive(true);
                ContributionItem item = go.GetComponent<ContributionItem>();
                item.SetItemValue(data);
                // Each clone wires its own button to its own item, which is captured per
                // iteration.
                UIEventListener.Get(item.Btn_Con).onClick = delegate { item.SendContribution(); };
            }
            conGrid.Reposition();
        }
    }
}
