/*
 * Location record keyed by LocationID, with a name and neighbours.
 */
using System.Collections.Generic;
using SimpleSQL;
public class Location
{
    public Location()
    {
        // Starts empty rather than null.
        AdjacentLocations = new List<Location>();
    }
    [PrimaryKey]
    public int LocationID { get; set; }
    public string LocationName { get; set; }
    public List<Location> AdjacentLocations { get; set; }
}
