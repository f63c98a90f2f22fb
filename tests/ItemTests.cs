/*
 * Tests item access on a connected camera whose card folder the Stage fixture fills with the named
 * files or with pictures from Stage.Picture. The item database lists, sorts, groups and filters
 * those files. Downloads of thumbnails, originals, resized, preview, MPF and partial-movie images
 * are checked by their bytes, JPEG size and download state. Hold parks a download inside its
 * progress callback so the command processor stays busy. That lets tests queue, cancel or refuse
 * requests at a known moment, then release the processor with the returned gate. Completions are
 * awaited through TaskCompletionSource or events, each wait bounded to five seconds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using com.selnevel.eos;
using Xunit;
using Order = com.selnevel.eos.EOSItemDatabase.DatabaseOrder;
using State = com.selnevel.eos.EOSItem.DownloadState;
using Target = com.selnevel.eos.EOSCamera.EOSCancelTarget;

namespace com.selnevel.eos.tests
{
    public class ItemTests
    {
        private static List<string> Names(IEnumerable<EOSItem> inItems)
        {
            return inItems.Select(i => i.getItemName()).ToList();
        }

        private static EOSError Result(TaskCompletionSource<EOSError> inDone)
        {
            // This wait is bounded: a completion callback that never runs fails the test after
            // five seconds instead of hanging it.
            Assert.True(inDone.Task.Wait(5000), "no completion");
            return inDone.Task.Result;
        }

        /// <summary>The size of the picture in a file, after checking that it is a JPEG.</summary>
        private static Size Jpeg(string inPath)
        {
            Assert.True(File.Exists(inPath), "no file " + inPath);
            // The image is disposed before returning, so the file does not stay locked by
            // Image.FromFile.
            using (Image image = Image.FromFile(inPath))
            {
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                return image.Size;
            }
        }

        /// <summary>
        /// Starts an original download of the item whose progress callback holds the command
        /// thread, inside the running command, until the returned gate is set.
        /// </summary>
        private static ManualResetEventSlim Hold(EOSCamera inCamera, EOSItem inItem, TaskCompletionSource<EOSError> inDone = null)
        {
            // entered is set from inside the progress callback, so once it fires the download is
            // running on the command thread. gate.Wait then blocks there for at most five seconds,
            // so a test that never sets the gate still ends.
            ManualResetEventSlim gate = new ManualResetEventSlim(), entered = new ManualResetEventSlim();
            // Sent with false as the second argument, so the call returns while the command runs;
            // the completion result reaches inDone only when one is passed.
            Stage.Ok(inCamera.downloadImage(inItem, false, e => inDone?.TrySetResult(e), p => { entered.Set(); gate.Wait(5000); }));
            Assert.True(entered.Wait(5000), "the download did not start");
            return gate;
        }

        [Fact]
        public void TheCardIsOneReadWriteSDStorageThatHoldsFiles()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                EOSCamera cam = stage.Connect();
                EOSStorageInfo storage = Assert.Single(cam.getStorageInfoList());
                Assert.Equal(EOSStorageInfo.EOSStorageType.EOS_STORAGE_SD, storage.StorageType);
                Assert.Equal(EOSStorageInfo.EOSAccessType.EOS_ACCESS_READWRITE, storage.Access);
                Assert.True(storage.StorageInCamera);
                bool exist = false;
                // The existence result arrives through the callback, which has run by the time the
                // synchronous call returns.
                Stage.Ok(cam.cameraObjectExistInStorage(storage, true, (e, x) => exist = x));
                Assert.True(exist);
            }
        }

        [Fact]
        public void TheDatabaseHasOneItemPerFileWithItsSizeAndDate()
        {
            using (Stage stage = new Stage("IMG_0001.JPG", "IMG_0002.JPG", "MVI_0003.MOV"))
            {
                // A file without an extension is not listed, and the others still are.
                File.WriteAllText(Path.Combine(stage.Folder, "NOTES"), "notes");
                // One fixed UTC time, seconds included, is stamped on every file so that size and
                // date can be checked item by item.
                DateTime date = new DateTime(2021, 7, 15, 12, 30, 5, DateTimeKind.Utc);
                foreach (string file in Directory.GetFiles(stage.Folder)) File.SetLastWriteTimeUtc(file, date);
                stage.Connect();
                EOSItemDatabase db = stage.Database();
                List<EOSItem> items = db.getItemListFolder("100TEST");
                Assert.Equal(new[] { "IMG_0001.JPG", "IMG_0002.JPG", "MVI_0003.MOV" }, Names(items).OrderBy(n => n));
                foreach (EOSItem item in items)
                {
                    Assert.Equal(new FileInfo(Path.Combine(stage.Folder, item.getItemName())).Length, item.getImageSize());
                    // Compared after ToUniversalTime, so the check holds whether getShootingDate
                    // returns local or UTC time.
                    Assert.Equal(date, item.getShootingDate().ToUniversalTime());
                    Assert.Equal(0x00010001, item.getStorageId());
                }
                EOSItemDatabase.EOSFolderInfo folder = (EOSItemDatabase.EOSFolderInfo)Assert.Single(
                    db.getDatabaseInfo(EOSItemDatabase.DatabaseInfoType.EOS_DATABASE_INFO_DIRECTORY, Order.EOS_ORDER_LOW_TO_HIGH).getInfoList());
                Assert.Equal("100TEST", folder.getName());
                // The count is three because NOTES, which has no extension, is not counted.
                Assert.Equal(3, folder.getCount());
            }
        }

        [Fact]
        public void TheDatabaseSortsByDateAndNumberAndFiltersByYearMonthAndDay()
        {
            using (Stage stage = new Stage("IMG_0001.JPG", "IMG_0002.JPG", "IMG_0003.JPG", "MVI_0004.MOV"))
            {
                // Day i goes to file number i + 1: IMG_0001 gets 2021-08-02, IMG_0002 gets
                // 2020-03-01, IMG_0003 gets 2021-07-20 and MVI_0004 gets 2021-07-15.
                string[] days = { "2021-08-02", "2020-03-01", "2021-07-20", "2021-07-15" };
                for (int i = 0; i < days.Length; i++)
                {
                    // The pattern "*_000N.*" only matches one-digit file numbers, so this loop can
                    // set at most nine files.
                    string file = Directory.GetFiles(stage.Folder, "*_000" + (i + 1) + ".*")[0];
                    // Noon UTC leaves the calendar day unchanged when converted to any time zone
                    // within twelve hours of UTC.
                    File.SetLastWriteTimeUtc(file, DateTime.SpecifyKind(DateTime.Parse(days[i]).AddHours(12), DateTimeKind.Utc));
                }
                stage.Connect();
                EOSItemDatabase db = stage.Database();
                List<EOSItem> sorted = db.sortItemListDate(Order.EOS_ORDER_LOW_TO_HIGH, db.getItemListFolder("100TEST"));
                // Oldest first: 2020-03-01, 2021-07-15, 2021-07-20, 2021-08-02.
                Assert.Equal(new[] { "IMG_0002.JPG", "MVI_0004.MOV", "IMG_0003.JPG", "IMG_0001.JPG" }, Names(sorted));
                // The file-number sort ignores the date order of its input and gives numbers 4, 3,
                // 2, 1, with movies and stills mixed.
                sorted = db.sortItemListFileNumber(Order.EOS_ORDER_HIGH_TO_LOW, sorted);
                Assert.Equal(new[] { "MVI_0004.MOV", "IMG_0003.JPG", "IMG_0002.JPG", "IMG_0001.JPG" }, Names(sorted));
                // Year 2021 drops only IMG_0002; July narrows the list to 0003 and 0004; the 15th
                // leaves only MVI_0004.
                Assert.Equal(new[] { "IMG_0001.JPG", "IMG_0003.JPG", "MVI_0004.MOV" }, Names(db.getItemListDate(2021)).OrderBy(n => n));
                Assert.Equal(new[] { "IMG_0003.JPG", "MVI_0004.MOV" }, Names(db.getItemListDate(2021, 7)).OrderBy(n => n));
                Assert.Equal(new[] { "MVI_0004.MOV" }, Names(db.getItemListDate(2021, 7, 15)));
            }
        }

        [Fact]
        public void ARawAndJpegPairIsOneEntryHoldingTheOther()
        {
            using (Stage stage = new Stage("IMG_0001.CR2", "IMG_0001.JPG", "IMG_0002.JPG"))
            {
                stage.Connect();
                EOSItemDatabase db = stage.Database();
                List<EOSItem> items = db.getItemListFolder("100TEST");
                // Three files give two items, because IMG_0001.CR2 and IMG_0001.JPG become one
                // entry.
                Assert.Equal(2, items.Count);
                EOSItem pair = Assert.Single(items, i => i.getItemName().StartsWith("IMG_0001"));
                Assert.NotNull(pair.getGroupItem());
                // Which file of the pair is the entry and which is its group item is not fixed, so
                // both names are sorted before comparing.
                Assert.Equal(new[] { "IMG_0001.CR2", "IMG_0001.JPG" }, new[] { pair.getItemName(), pair.getGroupItem().getItemName() }.OrderBy(n => n));
                Assert.Null(Assert.Single(items, i => i.getItemName() == "IMG_0002.JPG").getGroupItem());
                // The RAW-and-JPEG filter lists the same two entries in the same order.
                Assert.Equal(Names(items), Names(db.getItemListFolder("100TEST", EOSItemDatabase.GroupFilter.EOS_GROUP_FILTER_RAW_AND_JPEG)));
            }
        }

        [Fact]
        public void AThumbnailIsAJpegOf160OnItsLongSide()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                EOSCamera cam = stage.Connect();
                EOSItem item = stage.Item(stage.Database(), "IMG_0001.JPG");
                Stage.Ok(cam.downloadThumbnail(item, true, null));
                // The expected 160 by 120 is 160 on the long side with a 4:3 shape.
                Assert.Equal(new Size(160, 120), Jpeg(item.getThumbnailPath()));
                Assert.Equal(State.EOS_DOWNLOAD_STATE_DONE, item.getDownloadStateThumbnail());
                // The thumbnail event that is waited for must name this item.
                stage.WaitFor(EOSEvent.EventID.EOS_EVENT_DOWNLOAD_THUMBNAIL, a => ((EOSData.EOSDownloadThumbnail)a).Item == item);
            }
        }

        [Fact]
        public void AnOriginalHasTheBytesOfTheCardFileInTheCacheOrAtTheCallersPath()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                EOSCamera cam = stage.Connect();
                EOSItem item = stage.Item(stage.Database(), "IMG_0001.JPG");
                byte[] card = File.ReadAllBytes(Path.Combine(stage.Folder, "IMG_0001.JPG"));
                string path = Path.Combine(stage.Card, "copy.jpg");
                // With a path, the original is written there; the four-argument call below writes
                // it to the item's cache path, read back through getImagePath.
                Stage.Ok(cam.downloadImage(item, true, path, null, null));
                Assert.Equal(card, File.ReadAllBytes(path));
                Stage.Ok(cam.downloadImage(item, true, null, null));
                Assert.Equal(card, File.ReadAllBytes(item.getImagePath()));
                Assert.Equal(State.EOS_DOWNLOAD_STATE_DONE, item.getDownloadStateImage());
            }
        }

        [Fact]
        public void AResizedImageIs1920On3000x2000()
        {
            using (Stage stage = new Stage())
            {
                Stage.Picture(Path.Combine(stage.Folder, "IMG_0001.JPG"), 3000, 2000);
                EOSCamera cam = stage.Connect();
                EOSItem item = stage.Item(stage.Database(), "IMG_0001.JPG");
                TaskCompletionSource<EOSError> done = new TaskCompletionSource<EOSError>();
                Stage.Ok(cam.downloadResizeImage(item, e => done.TrySetResult(e)));
                Stage.Ok(Result(done));
                // Worked numbers: 3000 scales to 1920, a factor of 0.64, so 2000 becomes 1280.
                Assert.Equal(new Size(1920, 1280), Jpeg(item.getImagePath()));
            }
        }

        [Fact]
        public void APreviewOfACr2IsItsPictureAsAJpeg()
        {
            using (Stage stage = new Stage())
            {
                // A width of its own, so a preview left in the cache by an earlier session shows.
                Size size = new Size(600 + new Random().Next(400), 400);
                Stage.Picture(Path.Combine(stage.Folder, "IMG_0001.CR2"), size.Width, size.Height);
                EOSCamera cam = stage.Connect();
                EOSItem item = stage.Item(stage.Database(), "IMG_0001.CR2");
                Stage.Ok(cam.downloadPreview(item, true, null));
                // The preview keeps the source picture's size exactly.
                Assert.Equal(size, Jpeg(item.getImagePath()));
                Assert.Equal(State.EOS_DOWNLOAD_STATE_DONE, item.getDownloadStateImage());
            }
        }

        [Fact]
        public void AnMpfImageIsAtMost1920OnItsLongSide()
        {
            using (Stage stage = new Stage())
            {
                Stage.Picture(Path.Combine(stage.Folder, "IMG_0001.JPG"), 3000, 2000);
                EOSCamera cam = stage.Connect();
                EOSItem item = stage.Item(stage.Database(), "IMG_0001.JPG");
                int last = 0;
                Stage.Ok(cam.downloadMPF(item, true, null, p => last = p));
                Size size = Jpeg(item.getMpfPath());
                // Only a bound is checked: the long side of the MPF image from a 3000 by 2000
                // source lies between 1 and 1920, and the last progress report is 100.
                Assert.InRange(Math.Max(size.Width, size.Height), 1, 1920);
                Assert.Equal(100, last);
            }
        }

        [Fact]
        public void APartialMovieHasTheBytesOfTheMovieAndReports100()
        {
            using (Stage stage = new Stage("MVI_0001.MOV"))
            {
                EOSCamera cam = stage.Connect();
                EOSItem item = stage.Item(stage.Database(), "MVI_0001.MOV");
                int last = 0;
                Stage.Ok(cam.downloadPartialMovie(item, true, null, p => last = p));
                // For this movie, the partial download holds the whole file, byte for byte, at the
                // item's temp path.
                Assert.Equal(File.ReadAllBytes(Path.Combine(stage.Folder, "MVI_0001.MOV")), File.ReadAllBytes(item.getTempPath()));
                Assert.Equal(100, last);
            }
        }

        [Fact]
        public void CancelledThumbnailsCompleteAndLaterThumbnailsStillDownload()
        {
            using (Stage stage = new Stage("IMG_0001.JPG", "IMG_0002.JPG", "IMG_0003.JPG", "MVI_0004.MOV"))
            {
                EOSCamera cam = stage.Connect();
                EOSItemDatabase db = stage.Database();
                EOSItem[] stills = new[] { "IMG_0001.JPG", "IMG_0002.JPG", "IMG_0003.JPG" }.Select(n => stage.Item(db, n)).ToArray();
                // The held movie download keeps the processor busy, so the three thumbnail
                // requests below wait behind it.
                ManualResetEventSlim gate = Hold(cam, stage.Item(db, "MVI_0004.MOV"));
                foreach (EOSItem item in stills) Stage.Ok(cam.downloadThumbnail(item, false, null));
                ManualResetEventSlim one = new ManualResetEventSlim(), all = new ManualResetEventSlim();
                // One single cancel and one cancel-all are both issued while the thumbnails are
                // still waiting, and both callbacks must run before the gate opens.
                Stage.Ok(cam.downloadCancel(stills[0], Target.EOS_CANCEL_TARGET_THUMB_IMAGE, false, e => one.Set()));
                Stage.Ok(cam.downloadCancelAll(Target.EOS_CANCEL_TARGET_THUMB_IMAGE, false, e => all.Set()));
                Assert.True(one.Wait(5000) && all.Wait(5000), "a cancel callback did not run");
                // Every cancelled thumbnail is left in the NONE state.
                Assert.All(stills, i => Assert.Equal(State.EOS_DOWNLOAD_STATE_NONE, i.getDownloadStateThumbnail()));
                gate.Set();
                // Sent asynchronously: a synchronous send while the processor still runs the held
                // download deadlocks in EOSCommandProcessor.sendCommand.
                TaskCompletionSource<EOSError> next = new TaskCompletionSource<EOSError>();
                Stage.Ok(cam.downloadThumbnail(stills[1], false, e => next.TrySetResult(e)));
                Stage.Ok(Result(next));
                // The cancel-all did not stop thumbnails requested after it.
                Assert.True(File.Exists(stills[1].getThumbnailPath()));
            }
        }

        [Fact]
        public void ACancelledOriginalEndsWithTheCancelErrorAndNothingDownloaded()
        {
            using (Stage stage = new Stage("MVI_0001.MOV"))
            {
                EOSCamera cam = stage.Connect();
                EOSItem item = stage.Item(stage.Database(), "MVI_0001.MOV");
                TaskCompletionSource<EOSError> done = new TaskCompletionSource<EOSError>();
                // The held download's completion goes to done, so its result can be read after the
                // gate opens.
                ManualResetEventSlim gate = Hold(cam, item, done), cancelled = new ManualResetEventSlim();
                // The cancel is issued while the download is parked in its progress callback.
                Stage.Ok(cam.downloadCancel(item, Target.EOS_CANCEL_TARGET_IMAGE, false, e => cancelled.Set()));
                gate.Set();
                Assert.Equal(EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED, Result(done).ErrorID);
                Assert.True(cancelled.Wait(5000));
                // The item is left with no download state and no image path.
                Assert.Equal(State.EOS_DOWNLOAD_STATE_NONE, item.getDownloadStateImage());
                Assert.Null(item.getImagePath());
            }
        }

        [Fact]
        public void DeletingRemovesTheFileAndTheItemOnce()
        {
            using (Stage stage = new Stage("IMG_0001.JPG", "IMG_0002.JPG"))
            {
                EOSCamera cam = stage.Connect();
                EOSItemDatabase db = stage.Database();
                EOSItem item = stage.Item(db, "IMG_0001.JPG");
                Stage.Ok(cam.deleteItem(item, true, null));
                Assert.False(File.Exists(Path.Combine(stage.Folder, "IMG_0001.JPG")));
                // The removal event carries the same item object that was deleted.
                stage.WaitFor(EOSEvent.EventID.EOS_EVENT_ITEM_REMOVED, a => ReferenceEquals(a, item));
                Assert.Equal(new[] { "IMG_0002.JPG" }, Names(db.getItemListFolder("100TEST")));
                // Deleting an item that is already removed returns a nonzero error.
                Assert.NotEqual(0, cam.deleteItem(item, true, null).ErrorID);
            }
        }

        [Fact]
        public void ARatingIsKeptByTheCatalogAndReadAgain()
        {
            using (Stage stage = new Stage("IMG_0001.JPG", "IMG_0002.JPG"))
            {
                EOSCamera cam = stage.Connect();
                EOSItemDatabase db = stage.Database();
                db.setFilterNotifyChangeInfo(16);
                EOSItem item = stage.Item(db, "IMG_0002.JPG");
                Stage.Ok(cam.setRating(item, 3, true, null));
                // The predicate reads the item's rating, so the wait ends at a database-change
                // event that arrives once the rating is 3.
                stage.WaitFor(EOSEvent.EventID.EOS_EVENT_DATABASE_INFO_CHANGED, a => item.getRating() == EOSItem.RatingValue.EOS_RATING_VALUE_3);
                Assert.Equal(new[] { item }, db.getItemListRating(EOSItem.RatingValue.EOS_RATING_VALUE_3));
                Assert.Same(item, db.sortItemListRating(Order.EOS_ORDER_HIGH_TO_LOW, db.getItemListFolder("100TEST"))[0]);

                // Terminating and connecting again builds a new database, so the rating has to
                // come back from the catalog.
                Stage.Ok(Stage.Core.terminate());
                stage.Connect();
                EOSItemDatabase again = stage.Database();
                EOSItem kept = stage.Item(again, "IMG_0002.JPG");
                // A freshly listed item may still report EOS_RATING_VALUE_NOT_RADY, so this polls
                // for up to five seconds for a real value.
                SpinWait.SpinUntil(() => kept.getRating() != EOSItem.RatingValue.EOS_RATING_VALUE_NOT_RADY, 5000);
                Assert.Equal(EOSItem.RatingValue.EOS_RATING_VALUE_3, kept.getRating());
                // An item that was never rated reads back as NONE.
                Assert.Equal(EOSItem.RatingValue.EOS_RATING_VALUE_NONE, stage.Item(again, "IMG_0001.JPG").getRating());
            }
        }

        [Fact]
        public void ADownloadOnADisconnectedCameraIsRefused()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                EOSCamera cam = stage.Connect();
                EOSItem item = stage.Item(stage.Database(), "IMG_0001.JPG");
                // After terminate, the camera object still held refuses downloads as disconnected.
                Stage.Ok(Stage.Core.terminate());
                Assert.Equal(EOSError.EOS_ERR_OPERATED_DISCONNECT_CAMERA, cam.downloadThumbnail(item, true, null).ErrorID);
            }
        }

        [Fact]
        public void DownloadsRefuseItemsTheyCannotServe()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                EOSCamera cam = stage.Connect();
                EOSItem still = stage.Item(stage.Database(), "IMG_0001.JPG");
                Assert.Equal(EOSError.EOS_ERR_INVALID_ITEM_PARAMETER, cam.downloadImage(null, true, null, null).ErrorID);
                // A JPEG is refused for a preview because it is not CR2, and for a partial movie
                // as an invalid item.
                Assert.Equal(EOSError.EOS_ERR_REQEST_DOWNLOAD_NOT_CR2_ITEM, cam.downloadPreview(still, true, null).ErrorID);
                Assert.Equal(EOSError.EOS_ERR_INVALID_ITEM_PARAMETER, cam.downloadPartialMovie(still, true, null, null).ErrorID);
                // The refused requests leave the item's image state at NONE.
                Assert.Equal(State.EOS_DOWNLOAD_STATE_NONE, still.getDownloadStateImage());
            }
        }

        [Fact]
        public void AnItemAlreadyDownloadingIsRefused()
        {
            using (Stage stage = new Stage("MVI_0001.MOV"))
            {
                EOSCamera cam = stage.Connect();
                EOSItem item = stage.Item(stage.Database(), "MVI_0001.MOV");
                ManualResetEventSlim gate = Hold(cam, item);
                // The second request is refused while the first keeps the DOWNLOADING state.
                Assert.Equal(EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM, cam.downloadImage(item, false, null, null).ErrorID);
                Assert.Equal(State.EOS_DOWNLOAD_STATE_DOWNLOADING, item.getDownloadStateImage());
                // Releasing the gate lets the held progress callback return.
                gate.Set();
            }
        }

        [Fact]
        public void ThumbnailsAreRefusedWhileAThumbnailCancelIsPending()
        {
            using (Stage stage = new Stage("IMG_0001.JPG", "MVI_0002.MOV"))
            {
                EOSCamera cam = stage.Connect();
                EOSItemDatabase db = stage.Database();
                EOSItem still = stage.Item(db, "IMG_0001.JPG");
                // A download sent synchronously from another thread holds the command processor,
                // so the cancel below waits for it with its lock raised.
                ManualResetEventSlim gate = new ManualResetEventSlim(), entered = new ManualResetEventSlim(), started = new ManualResetEventSlim();
                // Sent with true on a worker thread, so this thread stays free while the processor
                // is held in the progress callback.
                Task.Run(() => cam.downloadImage(stage.Item(db, "MVI_0002.MOV"), true, null, p => { entered.Set(); gate.Wait(5000); }));
                Assert.True(entered.Wait(5000));
                TaskCompletionSource<EOSError> cancelled = new TaskCompletionSource<EOSError>();
                Task.Run(() => { started.Set(); cam.downloadCancelAll(Target.EOS_CANCEL_TARGET_THUMB_IMAGE, true, e => cancelled.TrySetResult(e)); });
                Assert.True(started.Wait(5000));
                // started only shows that the task began; the sleep gives the cancel time to reach
                // its wait inside the processor, which is a timing assumption.
                Thread.Sleep(200);
                // While that cancel-all is pending, a new thumbnail request is refused at once
                // with EOS_ERR_COMMAND_CANCELED, and its state stays NONE.
                Assert.Equal(EOSError.EOS_ERR_COMMAND_CANCELED, cam.downloadThumbnail(still, false, null).ErrorID);
                Assert.Equal(State.EOS_DOWNLOAD_STATE_NONE, still.getDownloadStateThumbnail());
                gate.Set();
                // Once the gate opens, the cancel-all itself completes with success.
                Stage.Ok(Result(cancelled));
            }
        }

        [Fact]
        public void ASecondDatabaseInitIsASequenceError()
        {
            using (Stage stage = new Stage("IMG_0001.JPG"))
            {
                EOSCamera cam = stage.Connect();
                stage.Database();
                // stage.Database() has already set up the database for the camera's first storage,
                // so initializing it again is a sequence error.
                Assert.Equal(EOSError.EOS_ERR_BADSEQUENCE, cam.initCameraItemDatabase(cam.getStorageInfoList()[0]).ErrorID);
            }
        }
    }
}
