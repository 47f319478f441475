using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, through the scene as the example builds it and the frame loop.
/// </summary>
public class JobTests
{
	readonly StringWriter printed = new StringWriter ();

	public JobTests ()
	{
		Console.SetOut (printed);
		PlayerPrefs.DeleteAll ();
	}

	static void Open (string scene = "main menui")
	{
		Program.Build (scene);
		Engine.Frame ();
	}

	static GUIManager Gui {
		get { return GUIManager.Instance; }
	}

	[Fact]
	public void Job01_MenuSceneOpensOnTheMenuOnceLoadingHides ()
	{
		Open ();
		Assert.True (Gui.loadingObj.activeSelf);
		Program.Command ("wait 0.2");
		Assert.False (Gui.loadingObj.activeSelf);
		Assert.Equal (GameManager.MainStates.MENU, GameManager.Instance.mainstate);
		Assert.True (Gui.mainMenuObj.activeSelf);
	}
}
