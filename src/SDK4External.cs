/*
 * Exposes the SDK's user log output publicly, with a variant that also fails a debug assertion.
 */
using System;
namespace com.selnevel.eos
{
    public class SDK4External : EDSDK
    {
        public static void OutputUserLog(String inString)
        {
            EDSDK.OutputUserLog(inString);
        }

        public static void OutputUserLogAndAssert(String inString)
        {
            EDSDK.OutputUserLog(inString);
            // Debug.Assert runs only in DEBUG builds, so release builds just log.
            System.Diagnostics.Debug.Assert(false);
        }
    }
}
