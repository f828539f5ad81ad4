/*
 * Keeps the sound volume and language read from settings at construction and puts them back in
 * Dispose, so one test's changes do not reach later tests. Each test loads the main scene through
 * the base's LoadScene and checks that a settings change takes effect: the first covers the mixer
 * volume and the button click sound, the second the language of a button's text.
 */
using Common;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Jobs 37 and 38: the sound of the main screen's buttons at the volume of the settings, its
    // texts from text.csv in the language of the settings.
    public class SettingsTests : PlayerTestBase
    {
        readonly GameObject myRoot = new GameObject("SettingsTestsRoot");
        readonly float mySound;
        readonly string myLanguage;

        public SettingsTests()
        {
            // read once the base has registered the settings' store
            mySound = SettingManager.Instance.Sound;
            myLanguage = SettingManager.Instance.Language;
            // The ResourceManager lives on the root, which Dispose destroys.
            myRoot.AddComponent<ResourceManager>();
        }

        public override void Dispose()
        {
            // Restored before base.Dispose runs.
            SettingManager.Instance.Sound = mySound;
            SettingManager.Instance.Language = myLanguage;
            UnityEngine.Object.DestroyImmediate(myRoot);
            base.Dispose();
            EngineLoop.Reset();
        }

        [Fact]
        public void AButtonClickPlaysItsSoundAndTheMixerTakesTheStoredVolume()
        {
            // the root's mixer; its sound objects are the base's
            var mixer = myRoot.AddComponent<MyAudioMixer>();
            mixer.myMixer = Resources.Load<AudioMixer>("Audio/MainMixer");
            LoadScene();

            SettingManager.Instance.Sound = 0.5f;
            Assert.True(mixer.myMixer.GetFloat("SoundVol", out var volume));
            // Mathf.Log is the natural log: a volume of 0.5 gives 20 · ln 0.5, about -13.86.
            Assert.Equal(Mathf.Log(0.5f) * 20, volume);
            SettingManager.Instance.Sound = 0;
            mixer.myMixer.GetFloat("SoundVol", out volume);
            // Zero cannot go through the log, which would give negative infinity, so it ends at
            // -80.
            Assert.Equal(-80f, volume);

            // Invoking onClick directly has the same effect as a click on the button.
            myScene.transform.Find("Canvas/MainUI/Panels/MainPanel/TravelBtn").GetComponent<Button>().onClick.Invoke();
            var click = SoundManager.Instance.myAudioSourceClick;
            Assert.Equal("click", click.clip.name);
            Assert.True(click.isPlaying);
        }

        [Fact]
        public void TheMainScreensTextsFollowTheLanguageSetting()
        {
            LoadScene();
            var text = myScene.transform.Find("Canvas/MainUI/Panels/MainPanel/ExploreBtn/Text").GetComponent<Text>();
            SettingManager.Instance.Language = "zh_CN";
            // The text changes as soon as the setting does, without reloading the scene.
            Assert.Equal("探索", text.text);
            SettingManager.Instance.Language = "en_US";
            Assert.Equal("Explore", text.text);
            Assert.Equal(new[] { "zh_CN", "en_US" }, LanguageManager.Instance.GetLanguageList());
        }
    }
}
