using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using com.selnevel.eos;
using Xunit;

// The library is a set of singletons, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace com.selnevel.eos.tests
{
    /// <summary>
    /// A card folder of the test's own for the stand-in camera, the library initialized on it as a
    /// caller does, and the events it fires.
    /// </summary>
    sealed class Stage : IDisposable
    {
        public readonly string Card;
        public readonly string Folder;
        public EOSCamera Camera;
        private readonly List<EOSEvent> mEvents = new List<EOSEvent>();

        public static EOSCore Core { get { return EOSCore.getInstance(); } }

        /// <param name="inFiles">Names made in DCIM/100TEST: pictures of 800x600, or a .MOV of bytes.</param>
        public Stage(params string[] inFiles)
        {
            Card = Path.Combine(Path.GetTempPath(), "card-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Folder = Path.Combine(Card, "DCIM", "100TEST");
            Directory.CreateDirectory(Folder);
            foreach (string name in inFiles)
            {
                if (name.EndsWith(".MOV")) File.WriteAllBytes(Path.Combine(Folder, name), Bytes(1500000));
                else Picture(Path.Combine(Folder, name), 800, 600);
            }
            Environment.SetEnvironmentVariable("EOS_STUB_CARD", Card);
            EOSCore.SDKSetting.FilePath = Path.Combine(Card, "SDKSetting.xml");
            EOSCore.setOption(EOSCore.EOS_DIRECT_CONNECT_CAMERA, false);
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            // Tests hold pool threads on purpose, and the library's frames and handlers run on
            // pool threads too, so the pool starts with room for both.
            ThreadPool.SetMinThreads(16, 16);
            // Every listener hears every event, whatever type it is added for.
            Core.addEventListener(EOSEvent.EventType.EOS_CAMERA_EVENT, OnEvent);
        }

        public static byte[] Bytes(int inLength)
        {
            byte[] bytes = new byte[inLength];
            new Random(inLength).NextBytes(bytes);
            return bytes;
        }

        public static void Picture(string inPath, int inWidth, int inHeight)
        {
            using (Bitmap bitmap = new Bitmap(inWidth, inHeight))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.FromArgb(inPath.Length * 7 % 255, 120, 60));
                bitmap.Save(inPath, ImageFormat.Jpeg);
            }
        }

        public static void Ok(EOSError inError)
        {
            Assert.Equal("0x0", "0x" + inError.ErrorID.ToString("X"));
        }

        /// <summary>Initializes, detects the camera and connects to it over USB.</summary>
        public EOSCamera Connect()
        {
            Ok(Core.initialize());
            string port = (string)Core.getDetectCameraList()[0][EOSCore.EOS_DETECT_CAMERA_PORT_NAME];
            Ok(Core.connectCamera("USBID:" + port, true, (e, c) => Camera = c));
            Assert.NotNull(Camera);
            return Camera;
        }

        /// <summary>Builds the item database of the card and waits for it.</summary>
        public EOSItemDatabase Database()
        {
            Ok(Camera.initCameraItemDatabase(Camera.getStorageInfoList()[0]));
            WaitFor(EOSEvent.EventID.EOS_EVENT_DATABASE_INIT_COMPLETE);
            return Camera.getCameraItemDatabase();
        }

        public EOSItem Item(EOSItemDatabase inDatabase, string inName)
        {
            return inDatabase.getItemListFolder("100TEST").Find(i => i.getItemName() == inName);
        }

        private void OnEvent(EOSEvent.EventType inType, object inSender, EOSEvent inEvent)
        {
            lock (mEvents)
            {
                mEvents.Add(inEvent);
                Monitor.PulseAll(mEvents);
            }
        }

        /// <summary>
        /// The argument of the first event with this id (and passing the test) that has not been
        /// taken yet; fails after five seconds.
        /// </summary>
        public object WaitFor(EOSEvent.EventID inID, Func<object, bool> inTest = null)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            lock (mEvents)
            {
                while (true)
                {
                    EOSEvent found = mEvents.Find(e => e.getEventID() == inID && (inTest == null || inTest(e.EventArg)));
                    if (found != null)
                    {
                        mEvents.Remove(found);
                        return found.EventArg;
                    }
                    TimeSpan left = end - DateTime.Now;
                    Assert.True(left > TimeSpan.Zero, "no " + inID);
                    Monitor.Wait(mEvents, left);
                }
            }
        }

        public List<EOSEvent> Events()
        {
            lock (mEvents) return new List<EOSEvent>(mEvents);
        }

        public void Dispose()
        {
            if (Core.isInitialized()) Core.terminate();
            Core.removeAllEventListener();
            try { Directory.Delete(Card, true); } catch (IOException) { }
        }
    }
}
