/*
 * Exercises EOSCamera end to end against a Stage fixture: it connects a camera, drives properties,
 * shooting, focus, live view, transfer and notice calls, and checks both returned errors and the
 * events those calls fire. Most checks run on Stage.Core's event stream, so the static helpers
 * either collect a property's values as events fire, poll a condition until a deadline, or block
 * until a posted completion runs. Several tests pass true to a call and read its callback's result
 * right after it returns, so they expect that completion to have run before the call returns.
 * Tests that pass false go through Posted or a wait handle instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using com.selnevel.eos;
using Xunit;
using DataType = com.selnevel.eos.EOSProperty.EOSDataType;
using ID = com.selnevel.eos.EOSEvent.EventID;

namespace com.selnevel.eos.tests
{
    public class CameraTests
    {
        /// <summary>
        /// Wraps a value as a UINT32 property with the given ID; the value may be null, which one
        /// test relies on to probe refusal of missing data.
        /// </summary>
        private static EOSProperty Uint(int inPropertyID, object inValue)
        {
            return EOSProperty.newInstanceProperty(inPropertyID, DataType.EOS_DATA_TYPE_UINT32, inValue);
        }

        /// <summary>
        /// The values a property held when each PROPERTY_CHANGED for it was fired: the event
        /// carries the camera's own EOSProperty, which later changes.
        /// </summary>
        private static List<object> Changes(int inPropertyID)
        {
            // The list is shared between the listener and the test thread, so every add here and
            // every read in Has takes the list's own lock.
            List<object> values = new List<object>();
            Stage.Core.addEventListener(EOSEvent.EventType.EOS_CAMERA_EVENT, (t, o, e) =>
            {
                EOSProperty p = e.EventArg as EOSProperty;
                if (e.getEventID() == ID.EOS_EVENT_PROPERTY_CHANGED && p != null && p.PropertyID == inPropertyID)
                    lock (values) values.Add(p.Data);
            });
            return values;
        }

        private static void Until(Func<bool> inTest, string inWhat)
        {
            // Polls every 20 ms for up to five seconds.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!inTest() && DateTime.Now < end) Thread.Sleep(20);
            // The condition is tested once more after the loop, so one met right at the deadline
            // still passes and one never met fails with inWhat as the message.
            Assert.True(inTest(), inWhat);
        }

        /// <summary>
        /// Posts a call and waits for its completion, whose error it returns.
        /// </summary>
        private static EOSError Posted(Func<Action<EOSError>, EOSError> inCall)
        {
            EOSError error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // inCall gets a completion that stores its error before signalling. The error
                // inCall returns on posting goes to Stage.Ok, and the completion's error is handed
                // back to the caller.
                Stage.Ok(inCall(e => { error = e; done.Set(); }));
                // done is set only after error is written, so reading error after a successful
                // wait sees the completion's value.
                Assert.True(done.WaitOne(5000), "no completion");
            }
            return error;
        }

        private static bool Has(List<object> inValues, object inValue)
        {
            lock (inValues) return inValues.Contains(inValue);
        }

        [Fact]
        public void AvIsReadAndSetAndListsTheAllowedValues()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                // Listening starts before the read and set so no change event for property 0x405
                // is missed.
                List<object> av = Changes(0x405);
                Stage.Ok(camera.getPropertyData(0x405, true, null));
                // 0x30 is the value the connected camera starts with. Later tests rely on it: a
                // refused set leaves it, and passthrough reads it.
                Assert.Equal(0x30, camera.getAv().Data);
                stage.WaitFor(ID.EOS_EVENT_PROPERTY_AVAILLIST_CHANGED, p => ((EOSProperty)p).PropertyID == 0x405);
                // The allowed list arrives in its own event, so the test waits for it before
                // comparing the ten values in order.
                Assert.Equal(new object[] { 0x28, 0x2B, 0x2D, 0x30, 0x33, 0x35, 0x38, 0x40, 0x48, 0x50 }, camera.getAv().getAvailList());

                Stage.Ok(camera.setPropertyData(Uint(0x405, 0x38), true, null));
                // The property is only read back through a change event, so getAv is checked after
                // 0x38 has been seen in one.
                Until(() => Has(av, 0x38), "no PROPERTY_CHANGED with the new Av");
                Assert.Equal(0x38, camera.getAv().Data);
                // The display info for the same value is fired separately and may come later, so
                // it is awaited by type and value.
                stage.WaitFor(ID.EOS_EVENT_DISP_INFO_CHANGED, d => ((EOSDispInfo)d).Type == EOSDispInfo.EOS_DispInfoId_Av && ((EOSDispInfo)d).getValue() == 0x38);
            }
        }

        [Fact]
        public void ACustomFunctionIsReadAgain()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                // The same custom-function read is made twice; the entry at index 2 must still
                // hold 1 and 0 after the repeat.
                Stage.Ok(camera.getPropertyData(0x9, 2, true, null));
                Stage.Ok(camera.getPropertyData(0x9, 2, true, null));
                Assert.Equal(new List<int> { 1, 0 }, camera.getCustomFunction()[2].getValue());
            }
        }

        [Fact]
        public void BulbModeFollowsAEModeAndTv()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                List<object> tv = Changes(0x406);
                // Both 0x400 and 0x406 are read before the first check, so getIsBulbMode is judged
                // with both values known.
                Stage.Ok(camera.getPropertyData(0x400, true, null));
                Stage.Ok(camera.getPropertyData(0x406, true, null));
                Assert.False(camera.getIsBulbMode());
                Stage.Ok(camera.setPropertyData(Uint(0x406, 0x0C), true, null));
                // getIsBulbMode is only checked once the change event shows that 0x406 was read
                // back as 0x0C.
                Until(() => Has(tv, 0x0C), "Tv not read back");
                Assert.True(camera.getIsBulbMode());
            }
        }

        [Fact]
        public void UILockIsCountedAndTheLastUnlockFreesTheCamera()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                Stage.Ok(camera.UILock());
                // Each lock adds one and each normal unlock takes one off, so the count goes 1, 2,
                // 1, 0.
                Assert.Equal(1, camera.getLockCount());
                Stage.Ok(camera.UILock());
                Assert.Equal(2, camera.getLockCount());
                Stage.Ok(camera.UIUnlock(EOSCamera.EOSLockType.EOS_LOCK_TYPE_NOMAL));
                Assert.Equal(1, camera.getLockCount());
                Stage.Ok(camera.UIUnlock(EOSCamera.EOSLockType.EOS_LOCK_TYPE_NOMAL));
                Assert.Equal(0, camera.getLockCount());
            }
        }

        [Fact]
        public void ShutterWritesAJpegThatJoinsTheDatabase()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                EOSCamera camera = stage.Connect();
                EOSItemDatabase database = stage.Database();
                // The card starts with the one file passed to Stage, so the folder holds a single
                // item before the shot.
                Assert.Single(database.getItemListFolder("100TEST"));
                Stage.Ok(camera.shooting(EOSCamera.EOSShootType.EOS_SHOOT_TYPE_COMPLETELY, true, true, null));
                EOSItem shot = (EOSItem)stage.WaitFor(ID.EOS_EVENT_ITEM_ADDED);
                // The shot continues the card's numbering from IMG_0001 and is written to the card
                // folder, where its format is checked from the decoded file.
                Assert.Equal("IMG_0002.JPG", shot.getItemName());
                Assert.Equal(0x00010001, shot.getStorageId());
                using (Image picture = Image.FromFile(Path.Combine(stage.Folder, "IMG_0002.JPG")))
                    Assert.Equal(ImageFormat.Jpeg.Guid, picture.RawFormat.Guid);
                // The camera's own database now lists the card file and the shot.
                Assert.Equal(2, camera.getCameraItemDatabase().getItemListFolder("100TEST").Count);
            }
        }

        [Fact]
        public void AShotBeforeTheDatabaseIsKeptOnceBesideTheCard()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                EOSCamera camera = stage.Connect();
                Stage.Ok(camera.shooting(EOSCamera.EOSShootType.EOS_SHOOT_TYPE_COMPLETELY, true, true, null));
                EOSItem shot = (EOSItem)stage.WaitFor(ID.EOS_EVENT_ITEM_ADDED);
                // The database is first fetched after the shot here. The shot must then appear
                // once beside the card file, not twice.
                List<EOSItem> items = stage.Database().getItemListFolder("100TEST");
                // Names are sorted because only the set of names is asserted, not the database
                // order.
                Assert.Equal(new[] { "IMG_0001.JPG", "IMG_0002.JPG" }, items.Select(i => i.getItemName()).OrderBy(n => n));
                // The item from the ITEM_ADDED event must also be found in the database list by
                // Assert.Contains.
                Assert.Contains(shot, items);
            }
        }

        [Fact]
        public void AutofocusReportsItsResultAndRefusesASecondStartUntilStopped()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                Stage.Ok(camera.autofocus(1, true, null));
                Assert.Equal(1, stage.WaitFor(ID.EOS_EVENT_AF_RESULT));
                // A start while a focus run is active is refused with 0x10000202; stopping with 0
                // lets the next start succeed.
                Assert.Equal(0x10000202, camera.autofocus(1, true, null).ErrorID);
                Stage.Ok(camera.autofocus(0, true, null));
                Stage.Ok(camera.autofocus(1, true, null));
            }
        }

        [Fact]
        public void LensAndPowerZoomAreDriven()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                Stage.Ok(camera.driveLens(0x8000, 3, true, null));
                Stage.Ok(camera.movieSw(true, true, null));
                Stage.Ok(camera.record(EOSCamera.EOS_RECORD_TYPE_RECORDING, true, null));
                // While recording, switching the movie mode off is refused as busy, and the error
                // is typed as an SDK error.
                EOSError busy = camera.movieSw(false, true, null);
                Assert.Equal(EOSError.EOS_ERR_DEVICE_BUSY, busy.ErrorID);
                Assert.Equal(EOSError.ErrorType.EOS_ERR_TYPE_SDK, busy.getErrorType());
                Stage.Ok(camera.saveTo(2, true, null));
                Stage.Ok(camera.drivePowerZoom(1, true, null));
                // After driving the power zoom both the enable and driving bits are set, and the
                // event and getPowerZoomStatus report the same value.
                int status = EOSData.EOS_POWERZOOM_STATUS_MASK_ENABLE | EOSData.EOS_POWERZOOM_STATUS_MASK_DRIVING;
                Assert.Equal(status, stage.WaitFor(ID.EOS_EVENT_POWERZOOM_INFO_CHANGED));
                Assert.Equal(status, camera.getPowerZoomStatus());
            }
        }

        [Fact]
        public void LiveViewSendsFramesWithTheTouchAFPositionUntilStopped()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                EOSCamera camera = stage.Connect();
                Stage.Ok(camera.liveView(true, EOSData.EOS_LIVEVIEW_REMOTE_STATE_FULLSIZE_ON, false, true, null));
                EOSData.EOSLiveViewData frame = (EOSData.EOSLiveViewData)stage.WaitFor(ID.EOS_EVENT_LIVE_VIEW_UPDATE);
                // Each frame's image bytes decode to a 640 by 480 bitmap, and the first frame
                // carries exactly one focus point.
                using (Bitmap picture = new Bitmap(new MemoryStream(frame.LiveViewImage)))
                    Assert.Equal(new Size(640, 480), picture.Size);
                Assert.Single(frame.FocusInfo.getFocusPoint());

                // A negative x is refused at once; the valid touch at (100, 80) must then show up
                // in a later frame as a focus rectangle starting at (80, 60).
                Assert.Equal(EOSError.EOS_ERR_INVALID_PARAMETER, camera.setTouchAFPosition(-1, 80, true, null).ErrorID);
                Stage.Ok(camera.setTouchAFPosition(100, 80, true, null));
                stage.WaitFor(ID.EOS_EVENT_LIVE_VIEW_UPDATE, f =>
                {
                    EOSData.EOSRect rect = ((EOSData.EOSLiveViewData)f).FocusInfo.getFocusPoint()[0].mRect;
                    return rect.Point.X == 80 && rect.Point.Y == 60;
                });

                // Counts every LIVE_VIEW_UPDATE the stage has recorded so far, so differences
                // between two calls show whether frames kept arriving.
                Func<int> frames = () => stage.Events().Count(e => e.getEventID() == ID.EOS_EVENT_LIVE_VIEW_UPDATE);
                Stage.Ok(camera.setLiveViewMode(2));
                // Mode 2 is given 300 ms to settle before the count is taken; a return to mode 1
                // must then produce a frame beyond that count.
                Thread.Sleep(300);
                int suspended = frames();
                Stage.Ok(camera.setLiveViewMode(1));
                Until(() => frames() > suspended, "no frame after the suspend ended");

                // In mode 1 the worker waits a second before its next frame request, which thus
                // comes after the stop.
                Thread.Sleep(100);
                Stage.Ok(camera.liveView(false, EOSData.EOS_LIVEVIEW_REMOTE_STATE_FULLSIZE_ON, false, true, null));
                // After the stop, 300 ms lets any frame already in flight arrive; the count must
                // then stay the same for a full second.
                Thread.Sleep(300);
                int stopped = frames();
                Thread.Sleep(1000);
                Assert.Equal(stopped, frames());
                // Stopping between frame requests must not surface as a CAMERA_ERROR event.
                Assert.DoesNotContain(stage.Events(), e => e.getEventID() == ID.EOS_EVENT_CAMERA_ERROR);
            }
        }

        [Fact]
        public void LiveViewRunsAgainInALaterSession()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                stage.Connect();
                // The SDK is shut down and started again, so the camera is reached in a new
                // session instead of through the first connection.
                Stage.Ok(Stage.Core.terminate());
                Stage.Ok(Stage.Core.initialize());
                Thread.Sleep(200); // the caller connects later, when the user picks the camera
                // The port comes from the first detected camera, prefixed with "USBID:" to form
                // the connect string.
                string port = (string)Stage.Core.getDetectCameraList()[0][EOSCore.EOS_DETECT_CAMERA_PORT_NAME];
                EOSCamera camera = null;
                // With true, the callback has set camera before connectCamera returns, so live
                // view can be started on the next line.
                Stage.Ok(Stage.Core.connectCamera("USBID:" + port, true, (e, c) => camera = c));
                Stage.Ok(camera.liveView(true, EOSData.EOS_LIVEVIEW_REMOTE_STATE_FULLSIZE_ON, false, true, null));
                stage.WaitFor(ID.EOS_EVENT_LIVE_VIEW_UPDATE);
            }
        }

        [Fact]
        public void BlePairingRequestCarriesTheCameraAddress()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                Stage.Ok(camera.requestBLE(EOSCamera.EOS_REQUEST_BLE_PAIRING, true, null));
                EOSData.EOSBlePairingRequest request = (EOSData.EOSBlePairingRequest)stage.WaitFor(ID.EOS_EVENT_REQUEST_BLEPAIRING);
                // The pairing event carries the camera's address as a 64-bit value.
                Assert.Equal(0x02005E100001L, request.Address);
            }
        }

        [Fact]
        public void PassThroughReadsAPropertyAndRefusesUnknownOperations()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                EOSData.EOSPassThrough get = EOSData.EOSPassThrough.newInstance();
                // A one-parameter read operation naming property 0x405; the read data's first four
                // bytes must hold 0x30, the value that property starts with.
                get.setInOperationCode(0x0824);
                get.setInNumParams(1);
                get.setInPtpNextPhase(EOSData.EOS_PASS_THROUGH_NextPhase_ReadData);
                get.setInParameter1(0x405);
                Stage.Ok(camera.passThrough(get, true, null));
                Assert.Equal(0x2001, get.getOutResponseCode());
                // The data buffer is cast through Array to byte[] before its first four bytes are
                // turned into an int.
                Assert.Equal(0x30, BitConverter.ToInt32((byte[])(Array)get.InOutReadData, 0));

                EOSData.EOSPassThrough unknown = EOSData.EOSPassThrough.newInstance();
                unknown.setInOperationCode(0x9999);
                // The unknown operation does not fail the call itself; the refusal arrives only as
                // response code 0x2005.
                Stage.Ok(camera.passThrough(unknown, true, null));
                Assert.Equal(0x2005, unknown.getOutResponseCode());
            }
        }

        [Fact]
        public void WifiSettingIsStoredChosenAndDeleted()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                byte[] setting = { 7, 1, 2, 3, 250 };
                // The five bytes stored in slot 7 must be read back unchanged.
                Stage.Ok(camera.setWftData(7, true, setting, null));
                byte[] read = null;
                Stage.Ok(camera.getWftData(7, true, (e, d) => read = d));
                Assert.Equal(setting, read);
                Stage.Ok(camera.changeWftSettingNumber(7, true, null));
                Stage.Ok(camera.deleteWftSettingNumber(0, 7, true, null));
                // Once slot 7 is deleted, both reading it and choosing it as the active setting
                // return a nonzero error.
                Assert.NotEqual(0, camera.getWftData(7, true, null).ErrorID);
                Assert.NotEqual(0, camera.changeWftSettingNumber(7, true, null).ErrorID);
            }
        }

        [Fact]
        public void GpsTagIsAttachedToAnImageShotInTheRange()
        {
            using (Stage stage = new Stage("IMG_0001.JPG", "IMG_0002.JPG"))
            {
                DateTime may = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc);
                // The two images are dated a month apart, so the one-day window around the first
                // date matches only IMG_0001.
                File.SetLastWriteTimeUtc(Path.Combine(stage.Folder, "IMG_0001.JPG"), may);
                File.SetLastWriteTimeUtc(Path.Combine(stage.Folder, "IMG_0002.JPG"), may.AddMonths(1));
                EOSCamera camera = stage.Connect();
                EOSItemDatabase database = stage.Database();

                List<EOSData.EOSGpsTagObject> list = null;
                Stage.Ok(camera.requestGpsTagObjectList(may.AddDays(-1), may.AddDays(1), true, (e, l) => list = l));
                EOSData.EOSGpsTagObject tag = Assert.Single(list);
                // The tag's capture date equals the file's write time set above.
                Assert.Equal(may, tag.UtcCaptureDate);

                // In this NMEA sentence the latitude 3540.5000 is degrees and minutes: 35 degrees
                // plus 40.5 minutes, or 35 + 40.5 / 60 = 35.675.
                tag.NmeaGpsStringValue = "$GPGGA,120000,3540.5000,N,13945.0000,E,1,08,0.9,40.0,M,,,,*47";
                Stage.Ok(camera.attachGpsTagInfo(tag, true, null));
                EOSItem item = stage.Item(database, "IMG_0001.JPG");
                // Downloading the thumbnail refreshes the item, after which its GPS latitude must
                // match 35.675 to six decimal places.
                Stage.Ok(camera.downloadThumbnail(item, true, null));
                Assert.Equal(35 + 40.5 / 60, (double)item.getGps()[EOSItem.EOS_ITEM_GPS_LATITUDE], 6);
            }
        }

        [Fact]
        public void MovieIsTranscodedIntoANewItem()
        {
            using (Stage stage = new Stage("MVI_0001.MOV", "IMG_0001.JPG"))
            {
                EOSCamera camera = stage.Connect();
                EOSItemDatabase database = stage.Database();
                EOSItem movie = stage.Item(database, "MVI_0001.MOV");

                long size = 0;
                Stage.Ok(camera.requestEstimateTranscodeSize(movie, true, (e, s) => size = s));
                // The size estimate for the movie must be exactly 750000 bytes.
                Assert.Equal(750000L, size);
                EOSItem made = null;
                Stage.Ok(camera.startTranscode(movie, true, (e, i) => made = i));
                // With true, made is set on return; the new item is an MP4 written beside the
                // source in the card folder.
                Assert.True(made.getItemName().EndsWith(".MP4"), made.getItemName());
                Assert.True(File.Exists(Path.Combine(stage.Folder, made.getItemName())));
                // The progress event must report 100 percent for the finished transcode.
                Assert.Equal(100, ((EOSData.DCTrascodeProgress)stage.WaitFor(ID.EOS_EVENT_TRANSCODE_PROGRESS)).Percent);
                Stage.Ok(camera.stopTranscode(movie, true, null));
                // A still image cannot be transcoded, so starting on the JPEG returns a nonzero
                // error.
                Assert.NotEqual(0, camera.startTranscode(stage.Item(database, "IMG_0001.JPG"), true, null).ErrorID);
            }
        }

        [Fact]
        public void ImportNoticesReachTheCamera()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                Stage.Ok(camera.notifyEstimateNumberOfImport(2, true, null));
                Stage.Ok(camera.notifyNumberOfImported(2, true, null));
                EOSError partial = null;
                // Only the completion's error is checked for this synchronous call; its return
                // value is not.
                camera.notifySizeOfPartialDataTransfer(2000, 1000, true, e => partial = e);
                Stage.Ok(partial);
                // The same notice is then posted with false and a larger transferred size, and its
                // completion error is checked.
                Stage.Ok(Posted(op => camera.notifySizeOfPartialDataTransfer(2000, 1500, false, op)));
                Stage.Ok(camera.notifyFinish(EOSCamera.EOSNotifyFinishType.EOS_NOTIFY_FINISH_OK, true, null));
            }
        }

        [Fact]
        public void PushModeRequestsTheImportOfTheCardAndTheTransferOfAShot()
        {
            using (Stage stage = new Stage("IMG_0001.JPG", "IMG_0002.JPG"))
            {
                EOSCamera camera = stage.Connect();
                // Setting property 0x01000447 to 1 makes the camera request an import of the
                // card's items, listed in name order.
                Stage.Ok(camera.setPropertyData(Uint(0x01000447, 1), true, null));
                EOSData.EOSImportData import = (EOSData.EOSImportData)stage.WaitFor(ID.EOS_EVENT_ITEM_REQUEST_IMPORT);
                Assert.Equal(new[] { "IMG_0001.JPG", "IMG_0002.JPG" }, import.getItemList().Select(i => i.getItemName()));

                Stage.Ok(camera.shooting(EOSCamera.EOSShootType.EOS_SHOOT_TYPE_COMPLETELY, true, true, null));
                // A shot taken after that raises a transfer request for the new IMG_0003 instead
                // of only ITEM_ADDED.
                Assert.Equal("IMG_0003.JPG", ((EOSItem)stage.WaitFor(ID.EOS_EVENT_ITEM_REQUEST_TRANSFER)).getItemName());
            }
        }

        [Fact]
        public void CallsBeforeConnectAreRefused()
        {
            // The camera is built with null and never connected.
            EOSCamera camera = new EOSCamera(null);
            Func<EOSError>[] calls =
            {
                () => camera.getPropertyData(0x405, true, null),
                () => camera.setPropertyData(Uint(0x405, 0x38), true, null),
                () => camera.shooting(EOSCamera.EOSShootType.EOS_SHOOT_TYPE_COMPLETELY, true, true, null),
                () => camera.autofocus(1, true, null),
                () => camera.liveView(true, EOSData.EOS_LIVEVIEW_REMOTE_STATE_FULLSIZE_ON, false, true, null),
                () => camera.movieSw(true, true, null),
                () => camera.UILock(),
                () => camera.requestBLE(EOSCamera.EOS_REQUEST_BLE_PAIRING, true, null),
                () => camera.getWftData(1, true, null),
                () => camera.notifyEstimateNumberOfImport(1, true, null),
                () => camera.notifyNumberOfImported(1, true, null),
                () => camera.notifySizeOfPartialDataTransfer(2, 1, true, null),
                () => camera.notifyFinish(EOSCamera.EOSNotifyFinishType.EOS_NOTIFY_FINISH_OK, true, null),
            };
            // Each of the thirteen calls must return OPERATED_DISCONNECT_CAMERA instead of failing
            // in some other way.
            foreach (Func<EOSError> call in calls)
                Assert.Equal(EOSError.EOS_ERR_OPERATED_DISCONNECT_CAMERA, call().ErrorID);
        }

        [Fact]
        public void SetPropertyRefusesMissingDataAndReportsADisallowedValue()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                // Both a null property and a property without data are refused at once with
                // INVALID_PARAMETER.
                Assert.Equal(EOSError.EOS_ERR_INVALID_PARAMETER, camera.setPropertyData(null, true, null).ErrorID);
                Assert.Equal(EOSError.EOS_ERR_INVALID_PARAMETER, camera.setPropertyData(Uint(0x405, null), true, null).ErrorID);

                List<object> av = Changes(0x405);
                // 0x31 is not in the allowed list checked in the Av test, so the posted set
                // completes with an error and the value stays 0x30.
                Assert.NotEqual(0, Posted(c => camera.setPropertyData(Uint(0x405, 0x31), false, c)).ErrorID);
                Assert.Equal(0x30, camera.getAv().Data);
                // The caller hears the value the camera kept.
                Until(() => Has(av, 0x30), "no PROPERTY_CHANGED after the refusal");
            }
        }

        [Fact]
        public void ASecondSetOfAPropertyIsDroppedWhileTheFirstIsQueued()
        {
            using (Stage stage = new Stage())
            {
                EOSCamera camera = stage.Connect();
                bool secondDone = false;
                using (ManualResetEvent gate = new ManualResetEvent(false))
                using (ManualResetEvent marker = new ManualResetEvent(false))
                {
                    try
                    {
                        // The processor thread waits in this completion while the sets are posted.
                        Stage.Ok(camera.getPropertyData(0x406, false, e => gate.WaitOne(5000)));
                        Stage.Ok(camera.setPropertyData(Uint(0x405, 0x33), false, null));
                        // A second set of property 0x405 while the first is still queued is
                        // dropped, so its completion must never run.
                        Stage.Ok(camera.setPropertyData(Uint(0x405, 0x35), false, e => secondDone = true));
                        // The marker read is queued after both sets; once it runs, every earlier
                        // queued entry has been handled.
                        Stage.Ok(camera.getPropertyData(0x406, false, e => marker.Set()));
                    }
                    finally
                    {
                        // The gate is released in finally so that a failed post does not leave the
                        // processor thread blocked.
                        gate.Set();
                    }
                    Assert.True(marker.WaitOne(5000), "queue not run");
                }
                Assert.False(secondDone);
                Stage.Ok(camera.getPropertyData(0x405, true, null));
                // The kept value is 0x33, from the first set, showing that the later 0x35 was
                // never applied.
                Assert.Equal(0x33, camera.getAv().Data);
            }
        }
    }
}
