/*
 * Steps through the example's scenes as a player would: the opening movie, the main menu, a round
 * and the way back. The tests load scenes by index, press menu buttons through their methods and
 * advance frames, then check which objects exist and which buttons are shown. Scene changes only
 * take effect on the frame after the call, so each change is followed by at least one more frame
 * before anything is checked.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheMovieGivesWayToTheMenuWhenItEndsOrOnAnyKey()
	{
		World.Load(0);
		// At 3.5 seconds the movie is still up and no menu exists yet.
		World.Run(3.5f);
		Assert.NotNull(GameObject.Find("MovieScreen"));
		Assert.True(Scenes.menu == null);

		// The key is a letter and not a special key, so any key ends the movie in a single frame.
		Engine.RunFrame(World.frameTime, (KeyCode)'q');
		Assert.Null(GameObject.Find("MovieScreen"));
		Assert.NotNull(GameObject.Find("PlayBtn"));

		World.Load(0);
		// With no key at all, the movie ends by itself somewhere between 3.5 and 4.1 seconds.
		World.Run(4.1f);
		Assert.Null(GameObject.Find("MovieScreen"));
		Assert.NotNull(GameObject.Find("PlayBtn"));
	}

	[Fact]
	public void TheMenuPlaysPausesReturnsAndExits()
	{
		World.Load(1);
		MenuFunctions menu = Scenes.menu;
		Assert.True(menu._PlayBtn.activeSelf && menu._ExitBtn.activeSelf && menu._AboutBtn.activeSelf);
		Assert.False(menu._ToMenuBtn.activeSelf || menu._ShowMenuBtn.activeSelf || menu._SliderGroup.activeSelf || menu._AboutText.activeSelf);

		menu.ToAbout();
		Assert.True(menu._AboutText.activeSelf);
		Assert.False(menu._PlayBtn.activeSelf || menu._ExitBtn.activeSelf || menu._AboutBtn.activeSelf);
		menu.BackFromAbout();
		Assert.True(menu._PlayBtn.activeSelf && menu._ExitBtn.activeSelf && menu._AboutBtn.activeSelf);
		Assert.False(menu._AboutText.activeSelf);

		GameController first = World.StartRound();
		// The menu is read again after the round starts, so the checks apply to the menu that is
		// current in the game scene.
		menu = Scenes.menu;
		Assert.NotNull(GameObject.Find("disk"));
		Assert.True(menu._ShowMenuBtn.activeSelf && menu._SliderGroup.activeSelf);
		Assert.False(menu._PlayBtn.activeSelf || menu._ExitBtn.activeSelf || menu._AboutBtn.activeSelf);

		// The in-game menu button pauses the round, and a second click goes on with it.
		menu.ShowMenu();
		Assert.True(first.pause && menu._ToMenuBtn.activeSelf);
		// While paused, a full second of frames leaves the disk's rotation exactly as it was;
		// after the second click it turns again.
		Quaternion angle = first.spawner.disk.rotation;
		World.Run(1);
		Assert.Equal(angle, first.spawner.disk.rotation);
		menu.ShowMenu();
		Assert.False(first.pause || menu._ToMenuBtn.activeSelf);
		World.Run(1);
		Assert.NotEqual(angle, first.spawner.disk.rotation);

		menu.ToMenu();
		Engine.RunFrame(World.frameTime);
		// The old menu and controller compare equal to null because they were destroyed with their
		// scene, as Unity does for destroyed objects.
		Assert.True(menu == null && first == null);
		Assert.Null(GameObject.Find("disk"));
		Assert.True(Scenes.menu._PlayBtn.activeSelf);

		Scenes.menu.Play();
		// Play needs two frames, one to load the scene and one to start it, as in
		// World.StartRound.
		World.Run(2 * World.frameTime);
		GameController second = GameController.instance;
		Assert.True(second != null && second != first);
		angle = second.spawner.disk.rotation;
		World.Run(1);
		Assert.NotEqual(angle, second.spawner.disk.rotation);

		Scenes.menu.Quit();
		Assert.False(Application.isPlaying);
	}
}
