/*
 * Runs the library end to end against the stub camera: connect to the first detected camera,
 * change an exposure property, list the first storage's items, download and rate one still, shoot,
 * run live view, delete the new shot and shut down. Print shows each step's EOSError, and Main
 * stops early only when no camera is detected or connected. OnEvent receives the camera events and
 * passes the new shot to Main through sShot.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using com.selnevel.eos;

// Drives the library as a caller's program does, against the stand-in camera whose card is the
// folder given as the argument (or EOS_STUB_CARD).
class Program
{
    /// <summary>
    /// Set by OnEvent when an item is added, so after shooting it holds the new picture; it stays
    /// null if no such event arrives, and then nothing is deleted.
    /// </summary>
    static EOSItem sShot;

    static void Main(string[] args)
    {
        if (args.Length > 0) Environment.SetEnvironmentVariable("EOS_STUB_CARD", args[0]);
        // Live view frames are posted to the context that initialize captures.
        SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        EOSCore core = EOSCore.getInstance();
        core.addEventListener(EOSEvent.EventType.EOS_CAMERA_EVENT, OnEvent);

        Print("initialize", core.initialize());
        List<Dictionary<string, object>> cameras = core.getDetectCameraList();
        if (cameras == null || cameras.Count == 0) { Console.WriteLine("no camera: is the card folder there?"); core.terminate(); return; }
        Console.WriteLine("detected {0}, port {1}", cameras[0][EOSCore.EOS_DETECT_CAMERA_NAME], cameras[0][EOSCore.EOS_DETECT_CAMERA_PORT_NAME]);
        EOSCamera camera = null;
        // The camera is handed over only through the callback; the null check after the call ends
        // the run if the callback has not run by the time connectCamera returns.
        Print("connect", core.connectCamera("USBID:" + cameras[0][EOSCore.EOS_DETECT_CAMERA_PORT_NAME], true, (e, c) => camera = c));
        if (camera == null) { core.terminate(); return; }
        Console.WriteLine("connected to {0}, MAC {1}, model {2}", camera.getCameraName(), camera.getMacAddress(), camera.getModelId());

        foreach (int id in new[] { 0x405, 0x406, 0x402 })
            Print("read property 0x" + id.ToString("X"), camera.getPropertyData(id, true, null));
        Console.WriteLine("Av {0:X}, Tv {1:X}, ISO {2:X}", camera.getAv().Data, camera.getTv().Data, camera.getISO().Data);
        // Picks the first allowed value that differs from the current Av, so the set below is a
        // real change; Find gives null when the list holds no other value.
        object otherAv = camera.getAv().getAvailList().Find(v => !v.Equals(camera.getAv().Data));
        Print("set Av", camera.setPropertyData(EOSProperty.newInstanceProperty(0x405, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32, otherAv), true, null));
        Thread.Sleep(300);

        Print("build item database", camera.initCameraItemDatabase(camera.getStorageInfoList()[0]));
        EOSItemDatabase database = null;
        // Polls up to 50 times 100 ms apart, about 5 seconds, and stops at the first non-null
        // database; if none comes, items stays empty and the downloads are skipped.
        for (int i = 0; i < 50 && (database = camera.getCameraItemDatabase()) == null; i++) Thread.Sleep(100);
        List<EOSItem> items = new List<EOSItem>();
        if (database != null)
            foreach (EOSItemDatabase.EOSFolderInfo folder in database.getDatabaseInfo(EOSItemDatabase.DatabaseInfoType.EOS_DATABASE_INFO_DIRECTORY, EOSItemDatabase.DatabaseOrder.EOS_ORDER_LOW_TO_HIGH).getInfoList())
                items.AddRange(database.getItemListFolder(folder.getName()));
        foreach (EOSItem item in items)
            Console.WriteLine("  {0,-14} {1,10} bytes  {2}  rating {3}", item.getItemName(), item.getImageSize(), item.getShootingDate(), item.getRating());
        EOSItem still = items.Find(i => i.getItemType() == EOSItem.ItemType.EOS_ITEM_TYPE_STILL);
        if (still != null)
        {
            Print("download thumbnail", camera.downloadThumbnail(still, true, null));
            Console.WriteLine("  thumbnail at {0}", still.getThumbnailPath());
            Print("download image", camera.downloadImage(still, true, null, null));
            Console.WriteLine("  image at {0}", still.getImagePath());
            Print("set rating", camera.setRating(still, 3, true, null));
        }

        Print("shoot", camera.shooting(EOSCamera.EOSShootType.EOS_SHOOT_TYPE_COMPLETELY, true, true, null));
        // The pauses after shooting and around live view leave time for events posted meanwhile,
        // such as the added item and live view frames, to reach OnEvent.
        Thread.Sleep(500);
        Print("live view on", camera.liveView(true, EOSData.EOS_LIVEVIEW_REMOTE_STATE_FULLSIZE_ON, false, true, null));
        Thread.Sleep(1000);
        // Off uses the same state value as on; the first argument alone decides the direction.
        Print("live view off", camera.liveView(false, EOSData.EOS_LIVEVIEW_REMOTE_STATE_FULLSIZE_ON, false, true, null));
        if (sShot != null) Print("delete " + sShot.getItemName(), camera.deleteItem(sShot, true, null));
        Thread.Sleep(300);

        Print("disconnect", core.disconnectCamera(camera, EOSCore.EOS_DISCONNECT_OPTION_NORMAL));
        Print("terminate", core.terminate());
    }

    static int sFrames;

    static void OnEvent(EOSEvent.EventType type, object sender, EOSEvent e)
    {
        object arg = e.EventArg;
        switch (e.getEventID())
        {
            case EOSEvent.EventID.EOS_EVENT_PROPERTY_CHANGED:
            case EOSEvent.EventID.EOS_EVENT_PROPERTY_AVAILLIST_CHANGED:
                EOSProperty p = (EOSProperty)arg;
                Console.WriteLine("  event: {0} 0x{1:X} = {2}", e.getEventID(), p.PropertyID,
                    e.getEventID() == EOSEvent.EventID.EOS_EVENT_PROPERTY_CHANGED ? p.Data : string.Join(",", p.getAvailList()));
                return;
            case EOSEvent.EventID.EOS_EVENT_ITEM_ADDED:
                sShot = (EOSItem)arg;
                Console.WriteLine("  event: item added {0}, {1} bytes", sShot.getItemName(), sShot.getImageSize());
                return;
            case EOSEvent.EventID.EOS_EVENT_LIVE_VIEW_UPDATE:
                // The post-increment prints while the count is 0, 1 and 2, so only the first three
                // frames are shown; the count keeps rising after that.
                if (sFrames++ < 3) Console.WriteLine("  event: live view frame of {0} bytes", ((EOSData.EOSLiveViewData)arg).LiveViewImage.Length);
                return;
            default:
                Console.WriteLine("  event: {0}", e.getEventID());
                return;
        }
    }

    static void Print(string step, EOSError error)
    {
        // ErrorID 0 reads as ok; any other is shown in hex, e.g. 129 as error 0x81.
        Console.WriteLine("{0}: {1}", step, error.ErrorID == 0 ? "ok" : "error 0x" + error.ErrorID.ToString("X"));
    }
}
