using System;

using Xunit;
using Zalbevan;
using Zalbevan.Devices.Zalbevan2Devices;
using Zalbevan.Host;

namespace PluginTests
{
    public class WheelToolTests
    {
        private static WheelTool Tool(Session session, String name) => ExampleHost.Find(session.Host.WheelTools, name, t => t.Name);

        [Fact]
        public void ShuttleStopsOnTapAndShuttlesOnTurns()
        {
            using var session = new Session();
            var shuttle = Tool(session, "Shuttle");

            shuttle.Touch(new DeviceTouchEvent(DeviceTouchEventType.Tap, 0, 0, false));
            session.AssertPanelCommand("com.adobe.asl.UI.ShuttleStop", 0, "Stop");
            shuttle.Turn(new DeviceEncoderEvent(3, false));
            session.AssertPanelCommand("com.adobe.asl.Transport.ShuttleRight", 3, null);
            // With Fn held only every second tick goes through.
            shuttle.Turn(new DeviceEncoderEvent(1, true));
            shuttle.Turn(new DeviceEncoderEvent(3, true));
            session.AssertPanelCommand("com.adobe.asl.Transport.ShuttleLeft", 2, null);
        }

        [Fact]
        public void SingleColorWheelMovesXAndYAndTurnsZOrTheFnParameter()
        {
            using var session = new Session();
            var wheel = Tool(session, "ColorWheelHslSecondaryShadows");

            wheel.Touch(new DeviceTouchEvent(DeviceTouchEventType.Move, -8, 2, false));
            session.AssertPanelCommand("AdjustEffectParameter", -3, "ADBE Color Corrector-0040-000A");
            session.AssertPanelCommand("AdjustEffectParameter", -1, "ADBE Color Corrector-0040-0002");
            wheel.Turn(new DeviceEncoderEvent(2, false));
            session.AssertPanelCommand("AdjustEffectParameter", 2, "ADBE Color Corrector-0040-0004");
            wheel.Turn(new DeviceEncoderEvent(-1, true));
            session.AssertPanelCommand("AdjustEffectParameter", -1, "ADBE Color Corrector-0040-000M");
            Assert.Contains("Color Wheel Hsl Secondary Shadows", wheel.Image.Texts);
        }

        [Fact]
        public void TripleWheelFnSwipeChangesThePageAndWhatTheEncoderAdjusts()
        {
            using var session = new Session();
            var wheel = Tool(session, "TripleColorWheelSecondary");
            Assert.Equal(new[] { "Shadows", "ADBE Color Corrector-0051Midtones", "Highlights" }, wheel.Image.Texts);

            wheel.Touch(new DeviceTouchEvent(DeviceTouchEventType.Swipe, 0, -5, false));
            wheel.Touch(new DeviceTouchEvent(DeviceTouchEventType.Swipe, 0, -5, true));
            Assert.Equal(new[] { "Midtones", "ADBE Color Corrector-0051Highlights", "Shadows" }, wheel.Image.Texts);

            wheel.Turn(new DeviceEncoderEvent(2, false));
            session.AssertPanelCommand("AdjustEffectParameter", 2, "ADBE Color Corrector-004Q-0004");
            wheel.Turn(new DeviceEncoderEvent(1, true));
            session.AssertPanelCommand("ADBE Color Corrector-004F", 1, null);
        }

        [Fact]
        public void TripleWheelDoubleTapResetsThePagesThreeParameters()
        {
            using var session = new Session();
            var wheel = Tool(session, "TripleColorWheelPrimary");

            wheel.Touch(new DeviceTouchEvent(DeviceTouchEventType.DoubleTap, 0, 0, false));
            session.AssertPanelCommand("ResetEffectParameter", 0, "ADBE Color Corrector-0016-000A");
            session.AssertPanelCommand("ResetEffectParameter", 0, "ADBE Color Corrector-0016-0002");
            session.AssertPanelCommand("ResetEffectParameter", 0, "ADBE Color Corrector-000M-0004");
        }

        [Fact]
        public void TripleWheelMovesMirrorForLeftwardAndDownwardDeltas()
        {
            using var session = new Session();
            var wheel = Tool(session, "TripleColorWheelPrimary");

            wheel.Touch(new DeviceTouchEvent(DeviceTouchEventType.Move, -2, 8, false));
            session.AssertPanelCommand("AdjustEffectParameter", -1, "ADBE Color Corrector-0016-000A");
            session.AssertPanelCommand("AdjustEffectParameter", -3, "ADBE Color Corrector-0016-0002");
        }

        [Fact]
        public void WithoutThePanelAWheelActionIsNotSentAndNothingThrows()
        {
            using var session = new Session(withEditor: false);
            Tool(session, "Shuttle").Touch(new DeviceTouchEvent(DeviceTouchEventType.Tap, 0, 0, false));
        }
    }
}
