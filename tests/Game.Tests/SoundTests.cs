using System.Collections.Generic;
using TALRAREL.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sound (job B22): the music plays through the boot's sound players and follows the music setting.</summary>
    public class SoundTests : GameTest
    {
        [Fact]
        public void B22_MusicOffMutesTheMusicPlayersAndStaysOffAfterARestart()
        {
            Booted();
            Do("click Panel_Login.OnClickLogin 3");
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));
            Assert.True(WaitFor(() => Do("show Master_Boot").Contains("[AudioSource]: clips[0], playing, volume 1")));

            // What the settings panel does with its music toggle.
            Global_Data.BackgroundMusicOn = false;
            string shown = Do("show Master_Boot");
            Assert.Contains("[AudioSource]: clips[0], playing, muted", shown);
            Assert.Contains("ambientPlayer [AudioSource]: no clip, stopped, muted", shown);
            Assert.Contains("sfxPlayer[0] [AudioSource]: no clip, stopped, volume 1", shown);

            // A restart: a fresh engine and fresh statics on the same saved settings.
            EngineHost.Reset();
            ResetStatics();
            Program.RegisterScenes();
            SceneManager.LoadScene(SceneLoader.GetSceneKey(SCENE.LOAD));
            Assert.True(WaitFor(() => InScene(SCENE.INTRO)));
            Assert.False(Global_Data.BackgroundMusicOn);
            shown = Do("show Master_Boot");
            Assert.Contains("bgmPlayer[1] [AudioSource]: no clip, stopped, muted", shown);
            Assert.Contains("voicePlayer[0] [AudioSource]: no clip, stopped, volume 1", shown);

            // Effects off mutes the effect, one-shot and voice players, and leaves the music as it was.
            Global_Data.SoundEffectsOn = false;
            shown = Do("show Master_Boot");
            Assert.Contains("voicePlayer[1] [AudioSource]: no clip, stopped, muted", shown);
            Assert.Contains("hpePlayer[0] [AudioSource]: no clip, stopped, muted", shown);
            Global_Data.BackgroundMusicOn = true;
            Assert.Contains("bgmPlayer[0] [AudioSource]: no clip, stopped, volume 1", Do("show Master_Boot"));
        }
    }
}
