/*
 * Checks the shared AudioPlayer: a clip with a start delay waits for it, a clip given a time keeps
 * looping until that time is up, and a finished source is handed out again. StopAllAudios silences
 * every source, stopping works by source or by the user that asked for the sound, and a scene load
 * destroys the player so GetInstance makes a new one.
 */
using UnityEngine;
using Xunit;
using static Build;

public class AudioPlayerTests : GameTest
{
    [Fact]
    public void PlaysAfterTheDelayLoopsForTheTimeAndReusesItsSources()
    {
        var player = AudioPlayer.GetInstance();
        var delayed = player.PlayAudio(player, Clip("bell", 1), -1, 0.5f);
        Engine.Wait(0.4f);
        Assert.False(delayed.isPlaying);
        Engine.Wait(0.2f);
        Assert.True(delayed.isPlaying);
        // The bell starts at 0.5 s and lasts 1 s, so at 1.7 s it has ended and its source is free.
        Engine.Wait(1.1f);
        Assert.False(delayed.isPlaying);
        // Given a time of 3, the 1 s song loops: it is playing at 2.8 s and stopped by 3.2 s.
        Assert.Same(delayed, player.PlayAudio(player, Clip("song", 1), 3));
        Engine.Wait(2.8f);
        Assert.True(delayed.isPlaying && delayed.loop);
        Engine.Wait(0.4f);
        Assert.False(delayed.isPlaying);

        for (int i = 0; i < 6; i++)
            player.PlayAudio(player, Clip("tick", 5));
        player.StopAllAudios();
        Assert.Equal(4, player.gameObject.GetComponents<AudioSource>().Length);
        Assert.DoesNotContain(player.gameObject.GetComponents<AudioSource>(), s => s.isPlaying);
    }

    [Fact]
    public void StopsBySourceAndByUser()
    {
        var player = AudioPlayer.GetInstance();
        var user = new GameObject("user").AddComponent<AudioSource>();
        var first = player.PlayAudio(user, Clip("a", 5));
        var second = player.PlayAudio(user, Clip("b", 5));
        var other = player.PlayAudio(player, Clip("c", 5));
        player.StopAudio(first);
        Assert.False(first.isPlaying);
        Assert.True(second.isPlaying);
        // The Component cast picks the overload that stops every sound played for that user.
        player.StopAudio((Component)user);
        Assert.False(second.isPlaying);
        Assert.True(other.isPlaying);
    }

    [Fact]
    public void IsMadeAnewAfterASceneLoad()
    {
        Engine.scenes["Empty"] = () => { };
        var player = AudioPlayer.GetInstance();
        Engine.LoadScene("Empty");
        Assert.False(player);
        Assert.True(AudioPlayer.GetInstance());
    }
}
