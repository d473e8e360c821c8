/*
 * Checks the text the SimpleTable scene puts on screen: every weapon with its type, then the first
 * record with WeaponID above 4, or "No record found" once rows above 4 are deleted between frames.
 */
using SimpleSQL;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SimpleTableTests : GameTest {
	[Fact]
	public void ListsEachWeaponWithItsTypeThenTheFirstAboveFour() {
		Assert.Equal("== SimpleTable\n0 0 SimpleTable: Weapons\n\n"
			+ "Name: 'Short Sword' Damage:10 Cost:25 Weight:5 Type:Blade\n"
			+ "Name: 'Long Bow' Damage:12 Cost:50 Weight:3 Type:Bow\n"
			+ "Name: 'War Hammer' Damage:18 Cost:70 Weight:12 Type:Blunt\n"
			+ "Name: 'Long Sword' Damage:15 Cost:60 Weight:8 Type:Blade\n"
			+ "Name: 'Battle Axe' Damage:20 Cost:80 Weight:10 Type:Blade\n"
			+ "Name: 'Crossbow' Damage:16 Cost:65 Weight:6 Type:Bow\n"
			+ "\nFirst record where the WeaponID > 4: Battle Axe\n\nbuttons: \n", Start("SimpleTable"));
	}

	[Fact]
	public void SaysNoRecordFoundWhenNoWeaponIsAboveFour() {
		// The scene is loaded and stepped by hand so that the delete can run after the first
		// frame.
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene("SimpleTable");
		Engine.Frame(0);
		Find<SimpleSQLManager>().Query<Weapon>("DELETE FROM Weapon WHERE WeaponID > ?", 4);
		// This second frame shows the output after the delete.
		Engine.Frame(0);
		string screen = Player.Screen();
		Assert.Contains("Name: 'Long Sword'", screen);
		Assert.DoesNotContain("Battle Axe", screen);
		Assert.Contains("\nFirst record where the WeaponID > 4: No record found\n", screen);
	}
}
