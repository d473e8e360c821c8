using SimpleSQL; // important namespace for the SimpleSQL Client
using UnityEngine;

public class SimpleTable : MonoBehaviour
{
    public SimpleSQLManager dbManager;
    // a GUIText to output text to the screen
    public GUIText outputText;

    void Start()
    {
        // We're going to query the database directly to demonstrate how raw data is returned
        // First a simple filtered query. Any type of query can be generated from this function
        // such as joins, multi queries, nested queries, etc
        SimpleDataTable rawData = dbManager.QueryGeneric(
            "SELECT W.WeaponID, W.WeaponName, W.Damage, W.Cost, W.Weight, W.WeaponTypeID, T.Description AS WeaponTypeDescription " +
            "FROM Weapon W JOIN WeaponType T ON W.WeaponTypeID = T.WeaponTypeID " +
            "ORDER BY W.WeaponID ");

        // We can easily iterate through all the results in the weapon table.
        // Each column can be accessed by either it's zero based column order or
        // it's text based column name
        outputText.text = "Weapons\n\n";
        int count = 0;
        // Rows arrive sorted by the ORDER BY on WeaponID, so the list prints in that order.
        foreach (SimpleDataRow row in rawData.rows)
        {
            // Numeric indexes follow the SELECT column order: 1 is WeaponName, 3 Cost, 6
            // WeaponTypeDescription. Reordering the query shifts them.
            outputText.text += "Name: '" + row[1].ToString()
                + "' Damage:" + row["Damage"].ToString()
                + " Cost:" + row[3].ToString()
                + " Weight:" + row["Weight"].ToString()
                + " Type:" + row[6] // we can even use non-text indexing for the type name
                + "\n";
            count++;
        }

        // You have to be careful when using non-text indexing. You need to make sure
        // you write your query with zero indexed selects.

        // Now let's query a single column from a specific record
        // Notice that this time we don't store the returned data table in a variable and
        // instead directly access the value from the row index directly
        outputText.text += "\nFirst record where the WeaponID > 4: ";
        // An empty result makes rows[0] throw, and the catch reports that as no record. Any other
        // query failure also ends up here.
        try
        {
            outputText.text += dbManager.QueryGeneric(
                "SELECT WeaponName FROM Weapon WHERE WeaponID > 4")
                .rows[0][0].ToString() + "\n";
        }
        catch
        {
            outputText.text += "No record found\n";
        }

    }
}
