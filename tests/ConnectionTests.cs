/*
 * Tests connection handling of the EOS core against the camera that a Stage fixture provides. Each
 * test runs inside its own using block, so every test starts from a fresh Stage. Results are
 * EOSError values, either handed to Stage.Ok or compared by ErrorID. Events are taken in order
 * with stage.WaitFor, which returns the event's argument. Some tests call Core.initialize
 * themselves and others let stage.Connect set up the camera. The history and option tests also
 * drive terminate, addCameraList and setOption, and check what survives a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using com.selnevel.eos;
using Xunit;

namespace com.selnevel.eos.tests
{
    public class ConnectionTests
    {
        // What the stand-in camera reports: its model name, its MAC address (property 0x60, also
        // the one its UPnP entry gives) and its model ID.
        const string Name = "Stand-in Camera";
        const string Mac = "02:00:5E:10:00:01";
        const int ModelID = 80000349;
        const string OtherMac = "0A:0B:0C:0D:0E:0F";
        const string HistoryMac = EOSCore.EOS_CONNECTED_CAMERA_MAC_ADDRESS;
        const EOSEvent.EventID Detected = EOSEvent.EventID.EOS_EVENT_CAMERA_DETECTED;

        /// <summary>
        /// Shorthand for Stage.Core, so the tests read as calls on the core itself.
        /// </summary>
        static EOSCore Core { get { return Stage.Core; } }

        /// <summary>Connects over Wi-Fi, as to a camera of the UPnP list with this MAC address.</summary>
        static EOSCamera WiFi(string inMac)
        {
            EOSCamera camera = null;
            // The second argument true is paired with reading camera right after the call, so the
            // callback must have run before connectCamera returns; if it has not, camera is still
            // null and the next line throws.
            Stage.Ok(Core.connectCamera(inMac, true, (e, c) => camera = c));
            Assert.True(camera.isConnected());
            return camera;
        }

        [Fact]
        public void DetectListsTheCameraAndTellsListeners()
        {
            using (Stage stage = new Stage())
            {
                Stage.Ok(Core.initialize());
                // The detection event's argument is the list of detected cameras, and it must hold
                // exactly one.
                Assert.Single((List<Dictionary<string, object>>)stage.WaitFor(Detected));
                Dictionary<string, object> entry = Assert.Single(Core.getDetectCameraList());
                Assert.Equal(Name, entry[EOSCore.EOS_DETECT_CAMERA_NAME]);
                Assert.False(string.IsNullOrEmpty((string)entry[EOSCore.EOS_DETECT_CAMERA_PORT_NAME]));
                // The model ID is stored boxed as a uint, so the expected value is boxed the same
                // way; a boxed int would not compare equal to it.
                Assert.Equal((object)(uint)ModelID, entry[EOSCore.EOS_DETECT_CAMERA_MODEL_ID]);
                Assert.Equal((object)0x32E1u, entry[EOSCore.EOS_DETECT_CAMERA_USB_ID]);
                // A later discoverCamera fires a second detection event, again listing the one
                // camera.
                Core.discoverCamera();
                Assert.Single((List<Dictionary<string, object>>)stage.WaitFor(Detected));
            }
        }

        [Fact]
        public void UsbConnectReportsTheCameraAndDisconnectEndsIt()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                // The connected event's argument is the same camera object that Connect returned.
                Assert.Same(camera, stage.WaitFor(EOSEvent.EventID.EOS_EVENT_CAMERA_CONNECTED));
                Assert.Equal(Name, camera.getCameraName());
                Assert.Equal(Mac, camera.getMacAddress());
                Assert.Equal(ModelID, camera.getModelId());
                // A normal disconnect is only checked to drop the connection; the next test checks
                // that the wireless-off option also clears the core's connected camera and list.
                Stage.Ok(Core.disconnectCamera(camera, EOSCore.EOS_DISCONNECT_OPTION_NORMAL));
                Assert.False(camera.isConnected());
            }
        }

        [Fact]
        public void DisconnectWithWirelessOffForgetsTheCamera()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                Stage.Ok(Core.disconnectCamera(camera, EOSCore.EOS_DISCONNECT_OPTION_CAMERA_WIRELESS_OFF));
                Assert.Same(camera, stage.WaitFor(EOSEvent.EventID.EOS_EVENT_CAMERA_DISCONNECTED));
                Assert.False(camera.isConnected());
                Assert.Null(Core.getConnectedCamera());
                Assert.DoesNotContain(camera, Core.getConnectedCameraList());
            }
        }

        [Fact]
        public void WiFiConnectFindsTheCameraByMacAddress()
        {
            using (Stage stage = new Stage())
            {
                Stage.Ok(Core.initialize());
                EOSCamera camera = WiFi(Mac);
                Assert.Same(camera, stage.WaitFor(EOSEvent.EventID.EOS_EVENT_CAMERA_CONNECTED));
                Assert.Same(camera, Core.getConnectedCamera());
                Assert.Equal(Name, camera.getCameraName());
                // The nickname the camera reports is the name of the stage's card folder.
                Assert.Equal(Path.GetFileName(stage.Card), camera.getCameraNickName());
            }
        }

        [Fact]
        public void FixedIpEntryGivesTheCameraAtThatAddressANewMacAddress()
        {
            using (Stage stage = new Stage())
            {
                Stage.Ok(Core.initialize());
                // The detections initialize fired are taken first, so the wait below is for
                // addCameraList's.
                stage.Events().FindAll(e => e.getEventID() == Detected).ForEach(e => stage.WaitFor(Detected));
                // With EOS_DIRECT_CONNECT_CAMERA off, addCameraList is refused with error 7; the
                // same call succeeds once the option is on, and then fires one detection event.
                Assert.Equal(7, Core.addCameraList("Nick", "127.0.0.1", OtherMac, "Fixed").ErrorID);
                Stage.Ok(EOSCore.setOption(EOSCore.EOS_DIRECT_CONNECT_CAMERA, true));
                Stage.Ok(Core.addCameraList("Nick", "127.0.0.1", OtherMac, "Fixed"));
                stage.WaitFor(Detected);
                Stage.Ok(EOSCore.setOption(EOSCore.EOS_DIRECT_CONNECT_CAMERA, false));
                Assert.Equal(EOSError.EOS_ERR_INVALID_CAMERA_PARAMETER, Core.connectCamera(Mac, true, null).ErrorID);
                WiFi(OtherMac);
            }
        }

        [Fact]
        public void HistoryKeepsAWiFiCameraOnceAcrossRestarts()
        {
            using (Stage stage = new Stage())
            {
                Stage.Ok(Core.initialize());
                // The disconnect happens while the core is still initialized; terminate and
                // initialize then show that the history entry was kept across the restart.
                Stage.Ok(Core.disconnectCamera(WiFi(Mac), EOSCore.EOS_DISCONNECT_OPTION_NORMAL));
                Stage.Ok(Core.terminate());
                Stage.Ok(Core.initialize());
                Dictionary<string, string> entry = Assert.Single(Core.getConnectedCameraHistory());
                Assert.Equal(Mac, entry[HistoryMac]);
                Assert.Equal(Name, entry[EOSCore.EOS_CONNECTED_CAMERA_NAME]);
                Assert.Equal(Path.GetFileName(stage.Card), entry[EOSCore.EOS_CONNECTED_CAMERA_NICKNAME]);
                WiFi(Mac);
                // Reconnecting the same MAC address updates its entry instead of adding a second
                // one.
                Assert.Equal(Mac, Assert.Single(Core.getConnectedCameraHistory())[HistoryMac]);
            }
        }

        [Fact]
        public void HistoryKeepsTheNewestTwenty()
        {
            using (Stage stage = new Stage())
            {
                // Twenty older entries, with MAC addresses ending 00 to 13 in hex, are written to
                // the history file in the card folder before initialize.
                EOSCore.CameraHistorySetting saved = new EOSCore.CameraHistorySetting();
                for (int i = 0; i < 20; i++)
                    saved.Cameras.Add(new EOSCore.CameraHistoryEntry { Name = "Old", MacAddress = "00:00:00:00:00:" + i.ToString("X2"), NickName = "old" });
                using (StreamWriter sw = new StreamWriter(Path.Combine(stage.Card, EOSCore.CameraHistorySetting.FileName)))
                    new XmlSerializer(typeof(EOSCore.CameraHistorySetting)).Serialize(sw, saved);
                Stage.Ok(Core.initialize());
                WiFi(Mac);
                List<string> macs = Core.getConnectedCameraHistory().Select(h => h[HistoryMac]).ToList();
                // Worked numbers: the new connection goes first, the saved entries keep their
                // order behind it, and the last one (ending 13) is dropped, leaving twenty
                // entries.
                Assert.Equal(new[] { Mac }.Concat(saved.Cameras.Take(19).Select(c => c.MacAddress)), macs);
            }
        }

        [Fact]
        public void LogOptionsWriteCopyAndDeleteTheLog()
        {
            using (Stage stage = new Stage())
            {
                // The random Guid in the text means a line left in the log by an earlier run
                // cannot make the Contains checks pass.
                string log = Core.getCacheDir() + "/aesdklog.txt";
                string copy = Path.Combine(stage.Card, "copy.txt");
                string text = "line " + Guid.NewGuid();
                Stage.Ok(EOSCore.setOption(EOSCore.EOS_OPTION_LOG, new Dictionary<string, int> { { EOSCore.LOG_OUTPUT_ON_OFF, 1 }, { EOSCore.LOG_OUTPUT_DIRECTION, 1 } }));
                Stage.Ok(EOSCore.outputLog(text));
                Assert.Contains(text, File.ReadAllText(log));
                Stage.Ok(EOSCore.setOption(EOSCore.EOS_OPTION_COPY_LOG, copy));
                Assert.Contains(text, File.ReadAllText(copy));
                // A second copy to the same path, which now exists, is refused with error 32; a
                // second delete after the log is gone is refused with error 34.
                Assert.Equal(32, EOSCore.setOption(EOSCore.EOS_OPTION_COPY_LOG, copy).ErrorID);
                Stage.Ok(EOSCore.setOption(EOSCore.EOS_OPTION_DELETE_LOG, null));
                Assert.False(File.Exists(log));
                Assert.Equal(34, EOSCore.setOption(EOSCore.EOS_OPTION_DELETE_LOG, null).ErrorID);
                Assert.Equal(EOSError.EOS_ERR_INVALID_PARAMETER, EOSCore.setOption(0x12345678, null).ErrorID);
            }
        }

        [Fact]
        public void IsSupportCameraKnowsTheCamerasUsbId()
        {
            using (Stage stage = new Stage())
            {
                Stage.Ok(Core.initialize());
                // The boxed uint must be unboxed as uint before the cast to int; unboxing straight
                // to int would throw InvalidCastException.
                int usbId = (int)(uint)Core.getDetectCameraList()[0][EOSCore.EOS_DETECT_CAMERA_USB_ID];
                Assert.Equal(1u, EOSCore.IsSupportCamera(usbId));
                Assert.Equal(EOSCore.EOS_MODELID_FUTURE_CAMERA, EOSCore.IsSupportCamera(usbId + 1));
            }
        }

        [Fact]
        public void CallsBeforeInitializeAreRefused()
        {
            using (Stage stage = new Stage())
            {
                // Before initialize, the SDK check comes first: even disconnectCamera(null)
                // reports EOS_ERR_NO_INITIALIZED_SDK, while after initialize the same call gives
                // EOS_ERR_INVALID_PARAMETER.
                Assert.Equal(EOSError.EOS_ERR_NO_INITIALIZED_SDK, Core.connectCamera(Mac, true, null).ErrorID);
                Assert.Equal(EOSError.EOS_ERR_NO_INITIALIZED_SDK, Core.disconnectCamera(null, EOSCore.EOS_DISCONNECT_OPTION_NORMAL).ErrorID);
                // getDetectCameraList gives null, not an empty list, before initialize.
                Assert.Null(Core.getDetectCameraList());
            }
        }

        [Fact]
        public void ConnectAndDisconnectRefuseBadArgumentsAndASecondConnect()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                Assert.Equal(EOSError.EOS_ERR_INVALID_CAMERA_PARAMETER, Core.connectCamera(null, true, null).ErrorID);
                // A second connect while a camera is connected is a sequence error, even for the
                // same MAC address.
                Assert.Equal(EOSError.EOS_ERR_BADSEQUENCE, Core.connectCamera(Mac, true, null).ErrorID);
                Assert.Equal(EOSError.EOS_ERR_INVALID_PARAMETER, Core.disconnectCamera(null, EOSCore.EOS_DISCONNECT_OPTION_NORMAL).ErrorID);
                Assert.Equal(EOSError.EOS_ERR_INVALID_PARAMETER, Core.disconnectCamera(camera, 2).ErrorID);
                // None of the refused calls changed the existing connection.
                Assert.True(camera.isConnected());
            }
        }

        [Fact]
        public void ConnectToNoCameraFailsAndAnotherConnectStillWorks()
        {
            using (Stage stage = new Stage())
            {
                Stage.Ok(Core.initialize());
                // OtherMac matches no listed camera, and "USBID:nothing" names no port; neither
                // failure leaves a connected camera behind.
                Assert.Equal(EOSError.EOS_ERR_INVALID_CAMERA_PARAMETER, Core.connectCamera(OtherMac, true, null).ErrorID);
                Assert.NotEqual(EOSError.EOS_ERR_OK, Core.connectCamera("USBID:nothing", true, null).ErrorID);
                Assert.Null(Core.getConnectedCamera());
                string port = (string)Core.getDetectCameraList()[0][EOSCore.EOS_DETECT_CAMERA_PORT_NAME];
                // A USB connect uses "USBID:" plus the port name taken from the detect list.
                Stage.Ok(Core.connectCamera("USBID:" + port, true, null));
                Assert.True(Core.getConnectedCamera().isConnected());
            }
        }
    }
}
