/*
 * Holds F1, then F2, through one frame each on a fresh world, and checks the clip playing on
 * joueur's Animation and the shared walking switch after each key.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	public PlayerTests() { Kit.ResetWorld(); }

	// Job 13: F1 crossfades Vitesse1 and walks, F2 crossfades Vitesse2 and runs.
	[Fact]
	public void SpeedKeysCrossfadeTheirClipAndSetWalking()
	{
		GameObject joueur = Kit.Obj("joueur");
		joueur.AddComponent<Animation>();
		Kit.Obj("speed").AddComponent<Vitesse>().joueur = joueur;

		Host.PressKey(KeyCode.F1);
		Host.Frame();
		Assert.True(joueur.animation.IsPlaying("Vitesse1"));
		Assert.True(StaticSwitches.walking);

		// F1 is let go before F2 goes down, so F2 is the only held key in the next frame.
		Host.ReleaseKey(KeyCode.F1);
		Host.PressKey(KeyCode.F2);
		Host.Frame();
		Assert.True(joueur.animation.IsPlaying("Vitesse2"));
		Assert.False(StaticSwitches.walking);
	}
}
