using System;
using Assets._Project.Scripts.Misc;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class SystemTests
    {
        [Fact]
        public void MusicSwitchesBetweenBattleAndBackgroundAndPausesForAnAward()
        {
            Scene.New();
            var music = Scene.Get<BackgroundMusic>(Scene.Player(), "backgroundMusic");
            var source = music.GetComponent<AudioSource>();
            var award = new GameObject("Award").AddComponent<AwardMusic>();
            Scene.Set(award, "backgroundSound", music);
            // One frame lets the new components initialize before they are driven directly.
            PlayerLoop.RunFrame();
            music.PlayBattleSound();
            music.PlayBattleSound();
            Assert.Equal("battle", source.clip.name);
            // Each printed line ends in a newline, so the split gives one more part than there are
            // lines; exactly one line means the repeated battle request printed nothing new.
            Assert.Equal(1, Scene.Printed.Split('\n').Length - 1);
            music.PlayBackgroundSound();
            Assert.Equal("background", source.clip.name);
            Assert.True(source.isPlaying);

            AwardMusic.Instance.PlaySound(Scene.Clip("award", 0.3f));
            var paused = DateTime.UtcNow;
            Assert.False(source.isPlaying);
            Scene.RunUntil(() => source.isPlaying);
            // The background music resumes no sooner than the 0.3-second award clip has had time
            // to play.
            Assert.True(DateTime.UtcNow - paused >= TimeSpan.FromSeconds(0.3));
        }

        [Fact]
        public void StoppedBackgroundMusicRestartsOnceTheLevelIsTenSecondsOldButNotDuringAnAward()
        {
            Scene.New();
            var music = Scene.Get<BackgroundMusic>(Scene.Player(), "backgroundMusic");
            var source = music.GetComponent<AudioSource>();
            Scene.Set(new GameObject("Award").AddComponent<AwardMusic>(), "backgroundSound", music);
            // A long clip that is not playing, so only the restart logic can start it.
            source.clip = Scene.Clip("background", 60);
            Scene.RunFor(0.2);
            Assert.False(source.isPlaying);
            // The 11-second timeout covers the ten seconds the level must reach before the
            // restart.
            Scene.RunUntil(() => source.isPlaying, 11);
            Assert.True(Time.timeSinceLevelLoad > 10);
            AwardMusic.Instance.PlaySound(Scene.Clip("award", 0.3f));
            Scene.RunFor(0.2);
            Assert.False(source.isPlaying);
            Scene.RunUntil(() => source.isPlaying);
        }

        [Serializable]
        public class Score
        {
            public string Name;
            public int Points;
        }

        [Fact]
        public void JsonHelperWritesAnArrayAsItemsAndReadsItBack()
        {
            var scores = new[] { new Score { Name = "a", Points = 1 }, new Score { Name = "b", Points = 2 } };
            var json = JsonHelper.ToJson(scores);
            // The array is wrapped in an object under an Items key. The read-back uses the
            // pretty-printed form to show that formatting does not affect reading.
            Assert.Equal("{\"Items\":[{\"Name\":\"a\",\"Points\":1},{\"Name\":\"b\",\"Points\":2}]}", json);
            var read = JsonHelper.FromJson<Score>(JsonHelper.ToJson(scores, true));
            Assert.Equal(new[] { "a:1", "b:2" }, Array.ConvertAll(read, s => s.Name + ":" + s.Points));
        }

        [Fact]
        public void UserEventsGoToAnalytics()
        {
            Scene.New();
            UserEventsTracker.SetUserId("user-7");
            UserEventsTracker.TrackEvent("LevelStarted");
            // Carriage returns are stripped because console lines end with the platform newline.
            Assert.Equal("analytics: user user-7\nanalytics: event LevelStarted\n", Scene.Printed.Replace("\r", ""));
        }

        [Fact]
        public void ObjectWithDontDestroyOnUnloadSurvivesASceneLoad()
        {
            Scene.New();
            new GameObject("Kept").AddComponent<DontDestroyOnUnload>();
            new GameObject("Dropped");
            PlayerLoop.RunFrame();
            SceneManager.LoadSceneAsync("Menu", LoadSceneMode.Single);
            Assert.NotNull(GameObject.Find("Kept"));
            Assert.Null(GameObject.Find("Dropped"));
            // Kept survives scene loads, so it is destroyed here to keep it out of later tests.
            UnityEngine.Object.Destroy(GameObject.Find("Kept"));
        }
    }
}
