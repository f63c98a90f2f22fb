// Stand-in for the camera and its native SDK layer (see EDSDK.cs): the simulated camera's memory
// card, which is the folder named by EOS_STUB_CARD, and what is read from it, shot onto it,
// transferred, transcoded and tagged.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace com.selnevel.eos
{
	public partial class EDSDK
	{
		private const int PropID_Rating = 0x01000212;
		// Ratings live with the card, so they outlast a session and a restart of the SDK.
		private static Dictionary<string, int> sRatings = new Dictionary<string, int>();

		public static int EdsGetVolumeInfo(IntPtr inVolumeRef, out EdsVolumeInfo outInfo)
		{
			outInfo = new EdsVolumeInfo();
			VolumeObject volume = get<VolumeObject>(inVolumeRef);
			if (volume == null) return ERR_INVALID_HANDLE;
			if (!Directory.Exists(volume.mRoot)) return ERR_DEVICE_NOT_FOUND;
			outInfo.szVolumeLabel = Path.GetFileName(volume.mRoot);
			outInfo.Access = (new DirectoryInfo(volume.mRoot).Attributes & FileAttributes.ReadOnly) != 0 ? 0 : 2;
			outInfo.StorageID = 0x00010001;
			return EDS_ERR_OK;
		}

		private static ItemObject existingItem(IntPtr inItemRef)
		{
			ItemObject item = get<ItemObject>(inItemRef);
			return (item != null && (File.Exists(item.mPath) || Directory.Exists(item.mPath))) ? item : null;
		}

		private static int format(string inPath)
		{
			if (Directory.Exists(inPath)) return 0x3001;
			switch (Path.GetExtension(inPath).ToUpperInvariant())
			{
				case ".JPG": return 0x3801;
				case ".CR2": return 0xB103;
				case ".MOV": return 0x300D;
				case ".MP4": return 0xB982;
				case ".WAV": return 0x3008;
				case ".CTG": return 0xBF01;
				default: return 0;
			}
		}

		/// <summary>
		/// Files that share a folder and a name but for the extension (a RAW+JPEG shot) share a
		/// group id whose low four bits are 0; any other file is a single shot, 1.
		/// </summary>
		private static uint groupID(ItemObject inItem)
		{
			string folder = Path.GetDirectoryName(inItem.mPath);
			string name = Path.GetFileNameWithoutExtension(inItem.mPath);
			string[] partners = Directory.GetFiles(folder, name + ".*");
			int first = partners.Min(p => get<ItemObject>(itemHandle(p)).mObjectID);
			return ((uint)first << 4) | (partners.Length > 1 ? 0u : 1u);
		}

		public static int EdsGetDirectoryItemInfo(IntPtr inItemRef, out EdsDirectoryItemInfo outInfo)
		{
			outInfo = new EdsDirectoryItemInfo();
			ItemObject item = existingItem(inItemRef);
			if (item == null) return ERR_INVALID_HANDLE;
			bool isFolder = Directory.Exists(item.mPath);
			outInfo.szFileName = Path.GetFileName(item.mPath);
			outInfo.ObjectID = item.mObjectID;
			outInfo.isFolder = isFolder;
			outInfo.Format = format(item.mPath);
			outInfo.Size = isFolder ? 0 : new FileInfo(item.mPath).Length;
			outInfo.GroupID = isFolder ? 0 : groupID(item);
			outInfo.DateTime = new DateTimeOffset(File.GetLastWriteTimeUtc(item.mPath)).ToUnixTimeSeconds();
			return EDS_ERR_OK;
		}

		public static int EdsGetAttribute(IntPtr inItemRef, out EdsFileAttribute outAttribute)
		{
			outAttribute = EdsFileAttribute.Normal;
			ItemObject item = existingItem(inItemRef);
			if (item == null) return ERR_INVALID_HANDLE;
			FileAttributes attributes = File.GetAttributes(item.mPath);
			if ((attributes & FileAttributes.ReadOnly) != 0) outAttribute |= EdsFileAttribute.ReadOnly;
			if (Path.GetFileName(item.mPath).StartsWith(".")) outAttribute |= EdsFileAttribute.Hidden;
			return EDS_ERR_OK;
		}

		public static int EdsDeleteDirectoryItem(IntPtr inItemRef)
		{
			ItemObject item = existingItem(inItemRef);
			if (item == null || !File.Exists(item.mPath)) return ERR_INVALID_HANDLE;
			File.Delete(item.mPath);
			CameraObject cam = camera(sCamera);
			if (cam != null)
			{
				fireObjectEvent(cam, 0x205, inItemRef);
				firePropertyEvent(cam, 0x101, PropID_AvailableShots, 0);
			}
			return EDS_ERR_OK;
		}

		/// <summary>
		/// The catalog takes the new rating, and the camera reports that its catalog was checked
		/// again.
		/// </summary>
		public static int EdsSetRating(IntPtr inItemRef, int inRating)
		{
			ItemObject item = existingItem(inItemRef);
			if (item == null || !File.Exists(item.mPath)) return ERR_INVALID_HANDLE;
			if (inRating < 0 || inRating > 5) return ERR_INVALID_PARAMETER;
			lock (sLock) sRatings[item.mPath] = inRating;
			CameraObject cam = camera(sCamera);
			if (cam != null) fireObjectEvent(cam, 0x20E, sVolume);
			return EDS_ERR_OK;
		}

		private static IEnumerable<string> filesUnder(string inPath)
		{
			if (File.Exists(inPath)) return new string[] { inPath };
			if (!Directory.Exists(inPath)) return new string[0];
			return Directory.GetFiles(inPath, "*", SearchOption.AllDirectories).OrderBy(p => p, StringComparer.Ordinal);
		}

		private static string pathOf(IntPtr inRef)
		{
			Handle obj = get<Handle>(inRef);
			if (obj is VolumeObject) return ((VolumeObject)obj).mRoot;
			if (obj is ItemObject) return ((ItemObject)obj).mPath;
			return null;
		}

		public static int EdsGetCameraObjectExist(IntPtr inCameraRef, IntPtr inVolumeRef, ObjectContainer outExist)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			VolumeObject volume = get<VolumeObject>(inVolumeRef);
			if (volume == null) return ERR_INVALID_HANDLE;
			outExist.Object = filesUnder(volume.mRoot).Any();
			return EDS_ERR_OK;
		}

		public static int EdsCreateCtgInfoRef(out IntPtr outCatalogRef)
		{
			outCatalogRef = sInitialized ? add(new CatalogObject()) : OBJ_NULL;
			return sInitialized ? EDS_ERR_OK : ERR_NOT_INITIALIZED;
		}

		/// <summary>
		/// Loads the ratings of every file under a volume or item into the catalog object.
		/// </summary>
		public static int EdsDownloadCtgInfo(IntPtr inRef, int inParam, IntPtr inCatalogRef)
		{
			CatalogObject catalog = get<CatalogObject>(inCatalogRef);
			string path = pathOf(inRef);
			if (catalog == null || path == null) return ERR_INVALID_HANDLE;
			lock (sLock)
			{
				foreach (string file in filesUnder(path))
				{
					int rating;
					catalog.mRatings[file] = sRatings.TryGetValue(file, out rating) ? rating : 0;
				}
			}
			return EDS_ERR_OK;
		}

		public static int EdsGetCtgPropertyData(IntPtr inCatalogRef, IntPtr inItemRef, int inPropertyID, out int outData)
		{
			outData = 0;
			CatalogObject catalog = get<CatalogObject>(inCatalogRef);
			string path = pathOf(inItemRef);
			if (catalog == null || path == null) return ERR_INVALID_HANDLE;
			if (inPropertyID != PropID_Rating) return ERR_PROPERTIES_UNAVAILABLE;
			lock (sLock)
			{
				return catalog.mRatings.TryGetValue(path, out outData) ? EDS_ERR_OK : ERR_PROPERTIES_UNAVAILABLE;
			}
		}

		// ---------------------------------------------------------------------------------------
		// Reading an item

		/// <summary>
		/// Up to inSize bytes of the file from inOffset; fewer at its end.
		/// </summary>
		public static int EdsDownload(IntPtr inItemRef, long inOffset, int inSize, out byte[] outData)
		{
			outData = null;
			ItemObject item = existingItem(inItemRef);
			if (item == null || !File.Exists(item.mPath)) return ERR_INVALID_HANDLE;
			if (inOffset < 0 || inSize < 0) return ERR_INVALID_PARAMETER;
			using (FileStream stream = File.OpenRead(item.mPath))
			{
				long length = Math.Max(0, Math.Min(inSize, stream.Length - inOffset));
				outData = new byte[length];
				stream.Position = Math.Min(inOffset, stream.Length);
				int read = 0;
				while (read < length) read += stream.Read(outData, read, (int)length - read);
			}
			return EDS_ERR_OK;
		}

		/// <summary>
		/// The item's picture as a JPEG whose longer side is at most inLongSide pixels (0 keeps the
		/// size); a file that holds no picture is refused.
		/// </summary>
		public static int EdsDownloadImage(IntPtr inItemRef, int inLongSide, out byte[] outJpeg)
		{
			outJpeg = null;
			ItemObject item = existingItem(inItemRef);
			if (item == null || !File.Exists(item.mPath)) return ERR_INVALID_HANDLE;
			try
			{
				using (Bitmap source = new Bitmap(item.mPath))
				using (Bitmap picture = scaled(source, inLongSide))
				{
					outJpeg = jpeg(picture);
				}
			}
			catch (ArgumentException)
			{
				return ERR_FILE_FORMAT_UNRECOGNIZED;
			}
			return EDS_ERR_OK;
		}

		/// <summary>
		/// What the item's own Exif says (aperture, shutter time, ISO, exposure compensation,
		/// orientation, time of shooting, else the file's time), and the GPS data attached to it.
		/// </summary>
		public static int EdsGetImageInfo(IntPtr inItemRef, ThumbnailImagePropertyEx outInfo)
		{
			ItemObject item = existingItem(inItemRef);
			if (item == null || !File.Exists(item.mPath) || outInfo == null) return ERR_INVALID_HANDLE;
			outInfo.mShootingTime = File.GetLastWriteTime(item.mPath);
			outInfo.mImageQuality = (int)propertyValue(PropID_ImageQuality, 0);
			try
			{
				using (Image image = Image.FromFile(item.mPath))
				{
					foreach (PropertyItem tag in image.PropertyItems)
					{
						switch (tag.Id)
						{
							case 0x829D: outInfo.mAvNumerator = BitConverter.ToInt32(tag.Value, 0); outInfo.mAvDenominator = BitConverter.ToInt32(tag.Value, 4); break;
							case 0x829A: outInfo.mTvNumerator = BitConverter.ToInt32(tag.Value, 0); outInfo.mTvDenominator = BitConverter.ToInt32(tag.Value, 4); break;
							case 0x8827: outInfo.mISO = BitConverter.ToUInt16(tag.Value, 0); break;
							case 0x9204: outInfo.mExpCompNumerator = BitConverter.ToInt32(tag.Value, 0); outInfo.mExpCompDenominator = BitConverter.ToInt32(tag.Value, 4); break;
							case 0x0112: outInfo.mOrientation = BitConverter.ToUInt16(tag.Value, 0); break;
							case 0x9003:
								DateTime shot;
								if (DateTime.TryParseExact(Encoding.ASCII.GetString(tag.Value).TrimEnd('\0'), "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out shot)) outInfo.mShootingTime = shot;
								break;
						}
					}
				}
			}
			catch (Exception)
			{
				// A movie or any file that is no picture has no Exif to read.
			}
			string nmea;
			lock (sLock)
			{
				if (sGpsTags.TryGetValue(item.mObjectID, out nmea)) outInfo.mGps = gpsInfo(nmea);
			}
			return EDS_ERR_OK;
		}

		private static string newestImage()
		{
			return filesUnder(sCard).Where(p => format(p) == 0x3801).OrderBy(p => File.GetLastWriteTimeUtc(p)).ThenBy(p => p, StringComparer.Ordinal).LastOrDefault();
		}

		// ---------------------------------------------------------------------------------------
		// Shooting

		/// <summary>
		/// Writes the next IMG_nnnn.JPG into the newest folder under DCIM and reports the new item;
		/// in a transfer mode it also asks the host to take it.
		/// </summary>
		private static int shoot(CameraObject inCamera)
		{
			string dcim = Path.Combine(sCard, "DCIM");
			string folder = Directory.Exists(dcim) ? Directory.GetDirectories(dcim).OrderBy(p => p, StringComparer.Ordinal).LastOrDefault() : null;
			if (folder == null) folder = Directory.CreateDirectory(Path.Combine(dcim, "100STUB")).FullName;
			string path = Path.Combine(folder, "IMG_" + nextFileNumber(folder).ToString("D4") + ".JPG");
			try
			{
				using (Bitmap picture = drawn(1200, 800, sLiveViewFrame + sZoomPosition + (int)propertyValue(PropID_Av, 0)))
				{
					picture.Save(path, ImageFormat.Jpeg);
				}
			}
			catch (Exception)
			{
				return ERR_FILE_IO;
			}
			IntPtr shot = itemHandle(path);
			fireObjectEvent(inCamera, 0x204, shot);
			firePropertyEvent(inCamera, 0x101, PropID_AvailableShots, 0);
			if ((int)propertyValue(PropID_PushMode, 0) != 0) fireObjectEvent(inCamera, 0x208, shot);
			return EDS_ERR_OK;
		}

		private static int nextFileNumber(string inFolder)
		{
			int last = 0;
			foreach (string file in Directory.GetFiles(inFolder))
			{
				string name = Path.GetFileNameWithoutExtension(file);
				int number;
				if (name.Length == 8 && int.TryParse(name.Substring(4), out number)) last = Math.Max(last, number);
			}
			return last + 1;
		}

		// ---------------------------------------------------------------------------------------
		// Transfer and import

		private static List<string> sImportItems = new List<string>();
		private static List<string> sNotices = new List<string>();

		/// <summary>
		/// The camera asks the host to import the still images of its card.
		/// </summary>
		public static int EdsGetImportInfo(IntPtr inCameraRef, ObjectContainer outImportInfo)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			lock (sLock) sImportItems = filesUnder(sCard).Where(p => format(p) == 0x3801).ToList();
			outImportInfo.Object = new ImportInfo { mImportItemNum = sImportItems.Count, mResizeSize = 0, mResizeQuality = 0 };
			return EDS_ERR_OK;
		}

		public static int EdsGetImportItemRef(IntPtr inCameraRef, int inIndex, out IntPtr outItemRef)
		{
			outItemRef = OBJ_NULL;
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			lock (sLock)
			{
				if (inIndex < 0 || inIndex >= sImportItems.Count) return ERR_INVALID_PARAMETER;
				outItemRef = retained(itemHandle(sImportItems[inIndex]));
			}
			return EDS_ERR_OK;
		}

		private static int notice(IntPtr inCameraRef, string inNotice)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			lock (sLock) sNotices.Add(inNotice);
			return EDS_ERR_OK;
		}

		public static int EdsNotifyEstimateNumberOfImport(IntPtr inCameraRef, int inImportNum)
		{
			return notice(inCameraRef, "estimate " + inImportNum);
		}

		public static int EdsNotifyNumberOfImported(IntPtr inCameraRef, int inImportedNum)
		{
			return notice(inCameraRef, "imported " + inImportedNum);
		}

		public static int EdsNotifySizeOfPartialDataTransfer(IntPtr inCameraRef, long inImportSize, long inDownloadedSize)
		{
			return notice(inCameraRef, "partial " + inDownloadedSize + "/" + inImportSize);
		}

		public static int EdsNotifyFinish(IntPtr inCameraRef, int inReason)
		{
			return notice(inCameraRef, "finish " + inReason.ToString("X8"));
		}

		// ---------------------------------------------------------------------------------------
		// Transcode

		private static TranscodeProgress sTranscodeProgress;

		private static ItemObject movie(IntPtr inItemRef)
		{
			ItemObject item = existingItem(inItemRef);
			return (item != null && File.Exists(item.mPath) && (format(item.mPath) == 0x300D || format(item.mPath) == 0xB982)) ? item : null;
		}

		/// <summary>
		/// A transcoded movie takes half the bytes of its source.
		/// </summary>
		public static int EdsGetEstimateTranscodeSize(IntPtr inCameraRef, int inItemRef, ObjectContainer outSize)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			ItemObject item = movie(new IntPtr(inItemRef));
			if (item == null) return ERR_INVALID_PARAMETER;
			outSize.Object = (new FileInfo(item.mPath).Length + 1) / 2;
			return EDS_ERR_OK;
		}

		/// <summary>
		/// Writes the transcoded movie as the next file of the source's folder, reports the new item
		/// and the finished progress, and hands the new item's reference back.
		/// </summary>
		public static int EdsStartTranscode(IntPtr inCameraRef, IntPtr inItemRef, ObjectContainer outNewItem)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			ItemObject item = movie(inItemRef);
			if (item == null) return ERR_INVALID_PARAMETER;
			string folder = Path.GetDirectoryName(item.mPath);
			string target = Path.Combine(folder, "MVI_" + nextFileNumber(folder).ToString("D4") + ".MP4");
			byte[] source = File.ReadAllBytes(item.mPath);
			using (FileStream output = File.Create(target)) output.Write(source, 0, (source.Length + 1) / 2);
			IntPtr newItem = itemHandle(target);
			lock (sLock) sTranscodeProgress = new TranscodeProgress { mPercent = 100, mStatus = 1, mObjectRef = newItem };
			fireObjectEvent(cam, 0x204, newItem);
			fireStateEvent(cam, 0x323, 100);
			outNewItem.ObjectRef = retained(newItem);
			return EDS_ERR_OK;
		}

		/// <summary>
		/// The last transcode's progress; the item reference in it is the caller's to release.
		/// </summary>
		public static int EdsGetTranscodeProgress(IntPtr inCameraRef, ObjectContainer outProgress)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			lock (sLock)
			{
				if (sTranscodeProgress == null) return ERR_PROPERTIES_UNAVAILABLE;
				TranscodeProgress progress = new TranscodeProgress { mPercent = sTranscodeProgress.mPercent, mStatus = sTranscodeProgress.mStatus, mObjectRef = sTranscodeProgress.mObjectRef };
				if (progress.mObjectRef != OBJ_NULL) retained(progress.mObjectRef);
				outProgress.Object = progress;
			}
			return EDS_ERR_OK;
		}

		/// <summary>
		/// A transcode ends within EdsStartTranscode, so stopping marks the last one cancelled.
		/// </summary>
		public static int EdsStopTranscode(IntPtr inCameraRef, IntPtr inItemRef)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			if (movie(inItemRef) == null) return ERR_INVALID_PARAMETER;
			lock (sLock)
			{
				if (sTranscodeProgress == null) return ERR_INVALID_PARAMETER;
				sTranscodeProgress.mStatus = 2;
			}
			return EDS_ERR_OK;
		}

		// ---------------------------------------------------------------------------------------
		// GPS tags

		private static Dictionary<int, string> sGpsTags = new Dictionary<int, string>();

		/// <summary>
		/// The still images of the card shot (by their file time, in UTC) between the two dates;
		/// null when there are none.
		/// </summary>
		public static int EdsGetGpsTagObjectList(IntPtr inCameraRef, DateTime inStartDate, DateTime inEndDate, ObjectContainer outList)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			if (inEndDate < inStartDate) return ERR_INVALID_PARAMETER;
			List<GpsTagObject> list = new List<GpsTagObject>();
			foreach (string file in filesUnder(sCard).Where(p => format(p) == 0x3801))
			{
				DateTime time = File.GetLastWriteTimeUtc(file);
				if (time >= inStartDate && time <= inEndDate)
				{
					list.Add(new GpsTagObject { mObjectHandle = get<ItemObject>(itemHandle(file)).mObjectID, mUTCTime = time });
				}
			}
			outList.Object = list.Count > 0 ? list : null;
			return EDS_ERR_OK;
		}

		public static int EdsAttachGpsTagInfo(IntPtr inCameraRef, int inObjectID, string inNmeaGps)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			if (inNmeaGps == null || gpsInfo(inNmeaGps) == null) return ERR_INVALID_PARAMETER;
			lock (sLock)
			{
				if (!sItemHandles.Values.Any(h => get<ItemObject>(h).mObjectID == inObjectID)) return ERR_INVALID_PARAMETER;
				sGpsTags[inObjectID] = inNmeaGps;
			}
			return EDS_ERR_OK;
		}

		/// <summary>
		/// The position of a $GPGGA sentence: time, latitude, longitude and altitude; null for any
		/// other text.
		/// </summary>
		private static GpsInfo gpsInfo(string inNmea)
		{
			string[] fields = inNmea.Split('*')[0].Split(',');
			double lat, lon, alt;
			if (fields.Length < 10 || !fields[0].EndsWith("GGA") || !double.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
				|| !double.TryParse(fields[4], NumberStyles.Float, CultureInfo.InvariantCulture, out lon)) return null;
			GpsInfo info = new GpsInfo
			{
				mGPSStatus = "A",
				mGPSLatitude = Math.Floor(lat / 100) + (lat % 100) / 60,
				mGPSLatitudeRef = fields[3],
				mGPSLongitude = Math.Floor(lon / 100) + (lon % 100) / 60,
				mGPSLongitudeRef = fields[5],
				mGPSTimeStamp = fields[1].Length >= 6 ? fields[1].Substring(0, 2) + ":" + fields[1].Substring(2, 2) + ":" + fields[1].Substring(4, 2) : null,
			};
			if (double.TryParse(fields[9], NumberStyles.Float, CultureInfo.InvariantCulture, out alt))
			{
				info.mGPSAltitude = Math.Abs(alt);
				info.mGPSAltitudeRef = alt < 0 ? 1 : 0;
			}
			return info;
		}
	}
}
