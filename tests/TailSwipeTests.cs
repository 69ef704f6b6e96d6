/*
 * Two animated discards fly under Bounds and land in the discard after 120 frames. By then they
 * block raycasts again and are no longer animating.
 */
using UnityEngine;
using Xunit;

public class TailSwipeTests
{
    [Fact]
    public void DiscardedCardsFlyToTheDiscardAndAnEmptyHandLosesNothing()
    {
        Play.Start();
        Play.Game.DiscardRandomCard(true);
        Play.Game.DiscardRandomCard(true);
        Assert.Equal(2, GameObject.Find("Bounds").transform.childCount);
        Play.Frames(120);
        Assert.Equal(0, GameObject.Find("Bounds").transform.childCount);
        Assert.Equal(2, Play.Discard.childCount);
        Assert.True(Play.Discard.GetChild(0).GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.False(Play.Discard.GetChild(0).GetComponent<Card>().isAnimating);

        // Three cards remain, so the fourth of these discards meets an empty hand, and the discard
        // stops at five.
        for (int i = 0; i < 4; i++)
            Play.Game.DiscardRandomCard(false);
        Assert.Equal(5, Play.Discard.childCount);
    }
}
