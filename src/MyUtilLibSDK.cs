/*
 * Wraps two native calls from MyUtilLibSDK.dll: one reads a JPEG's header dimensions and the other
 * decodes the JPEG into a Bitmap. It also provides a container for passing objects by reference.
 * The public static methods forward their arguments unchanged to the extern declarations.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace com.selnevel.eos
{
	public class MyUtilLibSDK
	{
		/// <summary>
		/// Holds one boxed value that callers read back after a call fills it.
		/// </summary>
		public class ObjectContainer
		{
		  
			private object mObject = null;
		   
			public virtual bool NullObject
			{
				get { return mObject == null; }
			}

			public virtual object Object
			{
				get { return mObject; }
				set { mObject = value; }
			}
			  
			public virtual int Integer
			{
				// Unboxing throws NullReferenceException when the container is empty, and
				// InvalidCastException unless the value is a boxed int.
				get { return (int)mObject; }
			}
		  
			public ObjectContainer()
			{
			}

			public ObjectContainer(object inObject)
			{
				mObject = inObject;
			}
		}

		/// <summary>
		/// EntryPoint names the export explicitly; the declaration below uses its method name as
		/// the export.
		/// </summary>
		[DllImport("MyUtilLibSDK.dll", EntryPoint = "tjDecompressHeaderJNI")]
		public static extern int tjDecompressHeaderJNI(byte[] inbuffer, int inJpegSize, out int outWidth, out int outHeight);

		[DllImport("MyUtilLibSDK.dll")]
		public static extern int tjDecompressJNI(byte[] inbuffer, int inJpegSize, Bitmap outBitmap);

		/// <summary>
		/// The width and height come back through the out arguments; the return value is the
		/// native call's result.
		/// </summary>
		public static int tjDecompressHeader(byte[] inbuffer, int inJpegSize, out int outWidth, out int outHeight)
		{
			return tjDecompressHeaderJNI(inbuffer, inJpegSize, out outWidth, out outHeight);
		}
		/// <summary>
		/// The caller supplies outBitmap, and the return value is the native call's result.
		/// </summary>
		public static int tjDecompress(byte[] inbuffer, int inJpegSize, Bitmap outBitmap)
		{
			return tjDecompressJNI(inbuffer, inJpegSize, outBitmap);
		}
	}
}
