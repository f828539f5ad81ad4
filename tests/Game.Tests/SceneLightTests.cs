using Common;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;

namespace Game.Tests
{
    // Job 41: the main scene's light (Resources/Scenes/Main, SceneLight) follows the game clock: a
    // game day is a minute of TimeManager's time, its night at 0 h (0.3), its morning at 6 h (0.8).
    public class SceneLightTests : PlayerTestBase
    {
        public override void Dispose()
        {
            TimeManager.Instance.HandleServerTime(GameServer.GameData.Now(), true);
            base.Dispose();
            EngineLoop.Reset();
        }

        // the light once the center has refreshed at that hour of the game day
        Light2D LightAt(float hour)
        {
            long day = GameServer.GameData.Now() / GameTimeManager.DAY_TIME * GameTimeManager.DAY_TIME;
            TimeManager.Instance.HandleServerTime(day + (long)(hour * GameTimeManager.DAY_TIME / 24), true);
            var light = myScene.transform.Find("SceneLight/GlobalLight").GetComponent<Light2D>();
            light.intensity = -1;
            Pump(() => light.intensity >= 0);
            return light;
        }

        [Fact]
        public void TheLightSwitchesFromNightToMorningAtItsHour()
        {
            LoadScene();
            var light = LightAt(0);
            Assert.InRange(light.intensity, 0.3f, 0.35f);
            Assert.Equal(0.9f, light.color.b, 1);
            light = LightAt(6);
            Assert.InRange(light.intensity, 0.8f, 0.82f);
            Assert.Equal(0.8f, light.color.b, 1);
            Assert.Equal(6f, SceneLightCenter.Instance.CurDayTime, 0);
        }
    }
}
