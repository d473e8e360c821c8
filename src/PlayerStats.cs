/*
 * Player record tracking name, kills and points; its PlayerID is auto-assigned on insert.
 */
using SimpleSQL;

public class PlayerStats
{
    public PlayerStats()
    {
    }
    [PrimaryKey,AutoIncrement]
    public int PlayerID { get; set; }
    public string PlayerName { get; set; }
    public int TotalKills { get; set; }
    public int Points { get; set; }
}
