/*
 * Holds one island in the cross-nation union war as received data. It derives display values from
 * it: a server and union name split out of a dotted string, a numeric union id, the owner check
 * against the player's guild, and the icon and level label chosen by islandLv.
 */
using UnityEngine;

public class CrossNationIsland {

    public string unionId;
    public byte unionIslandsLv;
    public byte islandId;
    public byte islandLv;
    public string icon;
    public int output;
    public string unionName;
    public CrossNationUnionPlayer defender = new CrossNationUnionPlayer();

    public CrossNationIslandInfo islandInfo
    {
        get
        {
            // The lookup is keyed by unionIslandsLv, not islandLv, and runs again on every access.
            return CrossNationUnionWarPool.GetCrossNationIslandInfo(unionIslandsLv);
        }
    }

    public string UnionName
    {
        get
        {
            // unionName is read as "server.union". For "S1.Alpha", UnionName is "Alpha" and
            // ServerName is "S1". Without a dot, both are empty.
            string[] nameArr = unionName.Split(new char[]{'.'});
            if (nameArr.Length > 1)
            {
                return nameArr[1];
            }
            return string.Empty;
        }
    }

    public string ServerName
    {
        get
        {
            string[] nameArr = unionName.Split(new char[]{'.'});
            if (nameArr.Length > 1)
            {
                return nameArr[0];
            }
            return string.Empty;
        }
    }

    public bool isCaptured
    {
        get
        {
            // Returns false only when the defender is a non-NPC player from the island's own
            // union. An NPC defender always counts as captured.
            if (!defender.isNPC && defender.playerUnionId.Equals(unionId))
            {
                return false;
            }
            return true;
        }
    }

    public string Icon
    {
        get
        {
            if (islandInfo != null)
            {
                // Levels 1–3 select the junior, mid or senior icon. Any other level, or missing
                // info, gives an empty string.
                switch (islandLv)
                {
                    case 3:
                        return islandInfo.seniorIcon;
                    case 2:
                        return islandInfo.midIcon;
                    case 1:
                        return islandInfo.juniorIcon;
                }
            }
            return string.Empty;
        }
    }

    public string IslandLvName
    {
        get
        {
            switch(islandLv)
            {
                case 3:
                    return Config.ConfigString[3633];
                case 2:
                    return Config.ConfigString[3658];
                case 1:
                    return Config.ConfigString[3659];
                // Unknown levels fall back to the level-1 label.
                default:
                    return Config.ConfigString[3659];
            }
        }
    }

    public int UnionId
    {
        get
        {
            // Parses the last dot-separated segment, so "12.345" gives 345 and a non-numeric
            // segment gives 0. Split always returns at least one element.
            string[] idArr = unionId.Split(new char[]{'.'});
            int id = 0;
            if (idArr.Length > 0)
            {
                int.TryParse(idArr[idArr.Length -1], out id);
            }
            return id;
        }
    }

    public bool IsSelfUnion
    {
        get
        {
            // Needs a current player with a guild handler, since MyGuild is read without a null
            // check.
            if (UnionId.Equals(guildController.MyGuild.id))
            {
                return true;
            }
            return false;
        }
    }

    private GuildController guildController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        }
    }
}
