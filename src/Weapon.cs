/*
 * Weapon record keyed by WeaponID, holding damage, cost, weight and type.
 */
using SimpleSQL;

public class Weapon
{
    public Weapon()
    {
    }
    [PrimaryKey]
    public int WeaponID { get; set; }
    public string WeaponName { get; set; }
    public float Damage { get; set; }
    public float Cost { get; set; }
    public float Weight { get; set; }
    public int WeaponTypeID { get; set; }
    /// <summary>
    /// Text description of the weapon type, kept beside its ID.
    /// </summary>
    public string WeaponTypeDescription { get; set; }
}
